/*
 * Moves a pooled cyclist along the pedestrian waypoint chain entirely inside Update. Each frame it
 * turns and moves toward waypoint, checks for arrival, and spins the two wheel transforms when it
 * is near the camera. Every few seconds it culls itself if it is too far away or has no waypoint.
 * Removal either destroys the object or hands it back to the controller, depending on
 * matarEmVezDeDevolverProPool.
 */
using System;
using UnityEngine;

public class PedsCYVEVIASegueWayPointCiclista : MonoBehaviour
{
	private void Awake()
	{
		// The cull interval is drawn once per instance in Awake, from 4 to 7 seconds, and is kept
		// across pool reuses.
		this.tikTakMax = UnityEngine.Random.Range(4f, 7f);
	}

	private void OnEnable()
	{
		// Each enable draws a speed from 50% to 130% of speed. With the default 15, that gives 7.5
		// to 19.5 units per second.
		this.speedAplicada = UnityEngine.Random.Range(this.speed * 0.5f, this.speed * 1.3f);
	}

	private void OnDisable()
	{
		this.tikTak = 0f;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		this.podeRotacionar = true;
		this.waypoint = null;
		this.scriptDoWaypoint = null;
		this.aplicaAltPoint = false;
		this.distanciaDoWaypointAtual = 0f;
		this.jahCalculouNextWaypoint = false;
		this.distanciaDoPlayer = 0f;
		this.jaPediuPraDesativarAnimator = false;
		this.waypointTeleportNovo = null;
		// Unlike the passenger pedestrian, a reused cyclist comes back already riding
		// (tipoMovimento 1).
		this.tipoMovimento = 1;
		this.esperaTeleport = false;
		this.podeAndarAgora = true;
		this.direcaoPraRotacionar = Vector3.zero;
	}

	/// <summary>
	/// This uses the same arrival logic as the pedestrians: a single pick within 0.5 units, with
	/// the alternative branch taken about one time in three. At the end of the chain the cyclist is
	/// destroyed or returned, according to matarEmVezDeDevolverProPool.
	/// </summary>
	public void AssumeNovoWaypoint()
	{
		try
		{
			this.distanciaDoWaypointAtual = Vector3.Distance(transform.position, this.waypoint.position);
			if (this.distanciaDoWaypointAtual < 0.5f)
			{
				if (!this.jahCalculouNextWaypoint)
				{
					this.scriptDoWaypoint = this.waypoint.GetComponent<PedsCYVEVIAWayPoint>();
					this.jahCalculouNextWaypoint = true;
					if (this.scriptDoWaypoint.nextWayPoint)
					{
						this.aplicaAltPoint = false;
						if (this.scriptDoWaypoint.altWayPoint)
						{
							this.aplicaAltPoint = (10f < UnityEngine.Random.Range(0f, 15f));
						}
						if (this.aplicaAltPoint)
						{
							this.waypoint = this.scriptDoWaypoint.altWayPoint;
						}
						else
						{
							this.waypoint = this.scriptDoWaypoint.nextWayPoint;
						}
					}
					else if (this.matarEmVezDeDevolverProPool)
					{
						UnityEngine.Object.Destroy(gameObject);
					}
					else
					{
						MEPAI_Traffic_System_Controller.RemoveCiclista(gameObject);
					}
				}
			}
			else
			{
				this.jahCalculouNextWaypoint = false;
			}
		}
		catch
		{
		}
	}

	private void MataCiclista()
	{
		this.distanciaDoPlayer = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
		// A null waypoint also triggers removal, alongside the distance check.
		if (this.distanciaDoPlayer > MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawnPED || this.waypoint == null)
		{
			if (this.matarEmVezDeDevolverProPool)
			{
				UnityEngine.Object.Destroy(gameObject);
				return;
			}
			MEPAI_Traffic_System_Controller.RemoveCiclista(gameObject);
		}
	}

	/// <summary>
	/// MovePedestreFixedUpdate is called from Update here, so movement uses the frame delta. tikTak
	/// accumulates time until it reaches tikTakMax, then resets and runs one cull check.
	/// </summary>
	private void Update()
	{
		this.MoveCiclistaUpdate();
		this.MovePedestreFixedUpdate();
		this.tikTak += Time.deltaTime;
		if (this.tikTak >= this.tikTakMax)
		{
			this.tikTak = 0f;
			this.MataCiclista();
		}
	}

	private void MoveCiclistaUpdate()
	{
		switch (this.tipoMovimento)
		{
		case 0:
			this.podeAndarAgora = false;
			return;
		case 1:
		{
			// The wheels spin only within the animation distance. Each wheel turns speedAplicada
			// times the frame delta in degrees about its local X axis; for example, 15 times 0.02
			// gives 0.3 degrees per frame.
			if (Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position) <= MEPAI_Traffic_System_Controller.distanciaMaximaPraAnimarAI)
			{
				this.roda1.Rotate(this.speedAplicada * Time.deltaTime, 0f, 0f);
				this.roda2.Rotate(this.speedAplicada * Time.deltaTime, 0f, 0f);
			}
			// In case 1 this rotation runs again from MovePedestreFixedUpdate, so the Slerp is
			// applied twice per frame.
			this.RotacionaPedAgora();
			return;
		}
		default:
			return;
		}
	}

	private void RotacionaPedAgora()
	{
		try
		{
			if (Vector3.Distance(this.waypoint.position, transform.position) > 0.01f)
			{
				Quaternion to = Quaternion.LookRotation(this.waypoint.position - transform.position);
				// Slerp moves a fraction of the remaining angle equal to the frame delta times 10.
				// At 60 frames per second that is about 17% per call.
				transform.rotation = Quaternion.Slerp(transform.rotation, to, Time.deltaTime * 10f);
			}
		}
		catch
		{
		}
	}

	private void MovePedestreFixedUpdate()
	{
		try
		{
			switch (this.tipoMovimento)
			{
			case 1:
				this.RotacionaPedAgora();
				transform.position = Vector3.MoveTowards(transform.position, this.waypoint.position, Time.deltaTime * this.speedAplicada);
				this.AssumeNovoWaypoint();
				break;
			case 2:
				transform.position = this.waypointTeleportNovo.position;
				this.tipoMovimento = 1;
				break;
			}
		}
		catch
		{
			if (this.matarEmVezDeDevolverProPool)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			else
			{
				MEPAI_Traffic_System_Controller.RemoveCiclista(gameObject);
			}
		}
	}

	public Transform roda1;

	public Transform roda2;

	public bool matarEmVezDeDevolverProPool;

	private float speedAplicada;

	public Transform waypoint;

	private PedsCYVEVIAWayPoint scriptDoWaypoint;

	private bool aplicaAltPoint;

	private float distanciaDoWaypointAtual;

	private bool jahCalculouNextWaypoint;

	private float distanciaDoPlayer;

	private bool jaPediuPraDesativarAnimator;

	public Transform waypointTeleportNovo;

	public bool esperaTeleport;

	private Vector3 direcaoPraRotacionar;

	private float tikTak;

	public float speed = 15f;

	public bool podeRotacionar = true;

	public int tipoMovimento = 1;

	public bool podeAndarAgora = true;

	private float tikTakMax = 5f;
}
