/*
 * Moves a pedestrian with no passenger link, entirely inside Update. It heads toward a jittered
 * copy of its waypoint, picks the next waypoint on arrival, and culls itself on a timer. With
 * usarWaypointSubstituto on, a separate helper object named "w" holds the real target. That target
 * is offset up to 1.5 units in X and Z from each chosen waypoint, so walkers sharing a path spread
 * out. In rain the walker may take an umbrella from PoolUmbrellas, and a repeating check makes
 * walkers without one run. OnDisable resets the path state and returns the umbrella.
 */
using System;
using UnityEngine;

public class PedsCYVEVIASegueWayPointSoPedestre : MonoBehaviour
{
	/// <summary>
	/// Each lookup is in its own try block. Only the root Rigidbody gets speculative continuous
	/// detection here.
	/// </summary>
	private void Awake()
	{
		try
		{
			this.anim = GetComponent<Animator>();
		}
		catch
		{
		}
		try
		{
			this.rendererDaPessoa = GetComponentsInChildren<SkinnedMeshRenderer>();
		}
		catch
		{
		}
		try
		{
			GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
		}
		catch
		{
		}
		this.tikTakMax = UnityEngine.Random.Range(4f, 7f);
		// The helper is created once per instance and reused across enables. It is not parented to
		// this walker, so it stays where it was placed while the walker moves.
		if (this.usarWaypointSubstituto)
		{
			this.objWaypointSubstituto = new GameObject("w");
			this.waypointSubstituto = this.objWaypointSubstituto.transform;
		}
	}

	private void OnEnable()
	{
		this.idAnimTipoAndaSorteada = UnityEngine.Random.Range(0, 4);
		// The first target is the waypoint itself with no offset, so waypoint must be assigned
		// before the object is activated.
		this.waypointSubstituto.position = this.waypoint.position;
		// Walking speed is the default ±10%, which is 0.72 to 0.88 with the default 0.8.
		this.speedAndando = UnityEngine.Random.Range(this.speedAndandoDefault * 0.9f, this.speedAndandoDefault * 1.1f);
		// With 70% chance the running speed is 1.6 to 2.2. Otherwise running equals walking, so
		// this walker never speeds up in rain.
		if (UnityEngine.Random.Range(0f, 100f) <= 70f)
		{
			this.speedCorrendo = UnityEngine.Random.Range(this.speedCorrendoDefault * 0.8f, this.speedCorrendoDefault * 1.1f);
		}
		else
		{
			this.speedCorrendo = this.speedAndando;
		}
		this.speed = this.speedAndando;
		// The umbrella is requested only when it is raining and umbrellas are enabled, with 90%
		// chance, and delayed by 1 second.
		if (UnityEngine.Random.Range(0f, 100f) <= 90f && MEPCONTROL.TahChovendo && MEPCONTROL.usarGuardaChuva)
		{
			Invoke("PegaGuardaChuva", 1f);
		}
		// The check first runs after 2 seconds and then repeats at an interval drawn once per
		// enable, from 3 to 10 seconds.
		InvokeRepeating("ChecaVelocidadePraChuva", 2f, UnityEngine.Random.Range(3f, 10f));
	}

	/// <summary>
	/// The walker keeps walking speed when it is dry or holding an umbrella, and runs otherwise.
	/// </summary>
	private void ChecaVelocidadePraChuva()
	{
		if (!MEPCONTROL.TahChovendo || this.guardaCuva != null)
		{
			this.speed = this.speedAndando;
			return;
		}
		this.speed = this.speedCorrendo;
	}

	/// <summary>
	/// The delayed call returns early if the walker was deactivated before it fired. A null from
	/// the pool leaves guardaCuva null, so the rain check treats the walker as uncovered.
	/// </summary>
	private void PegaGuardaChuva()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		try
		{
			this.guardaCuva = PoolUmbrellas.instance.GetUmbrellaFromPool(false);
			if (this.guardaCuva != null)
			{
				this.guardaCuva.transform.SetParent(transform);
				// The umbrella is parented to the walker at a fixed local offset, with its height
				// drawn from 0.6 to 0.8.
				this.guardaCuva.transform.localPosition = new Vector3(0.06f, UnityEngine.Random.Range(0.6f, 0.8f), 0.168f);
				this.guardaCuva.transform.localRotation = Quaternion.identity;
				this.guardaCuva.SetActive(true);
			}
		}
		catch
		{
		}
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
		this.tipoMovimento = 1;
		this.esperaTeleport = false;
		this.podeAndarAgora = true;
		this.direcaoPraRotacionar = Vector3.zero;
		try
		{
			// The pending umbrella calls are cancelled and the umbrella is returned only while
			// usarGuardaChuva is on.
			if (MEPCONTROL.usarGuardaChuva)
			{
				CancelInvoke("PegaGuardaChuva");
				CancelInvoke("ChecaVelocidadePraChuva");
				if (this.guardaCuva != null)
				{
					PoolUmbrellas.instance.PutUmbrellaIntoPool(this.guardaCuva, false);
					this.guardaCuva = null;
				}
			}
		}
		catch
		{
		}
	}

	private void AtivaDesativaRenderer(bool ehPraAtivar)
	{
		this.anim.enabled = ehPraAtivar;
		for (int i = 0; i < this.rendererDaPessoa.Length; i++)
		{
			this.rendererDaPessoa[i].enabled = ehPraAtivar;
		}
	}

	private void OnBecameVisible()
	{
		this.AtivaDesativaRenderer(true);
	}

	private void OnBecameInvisible()
	{
		this.AtivaDesativaRenderer(false);
	}

	/// <summary>
	/// Arrival is measured against the jittered substitute, but the branch data is read from the
	/// real waypoint. The walker must therefore come within 0.5 units of the jittered point, not of
	/// the waypoint itself.
	/// </summary>
	public void AssumeNovoWaypoint()
	{
		try
		{
			if (this.usarWaypointSubstituto)
			{
				this.distanciaDoWaypointAtual = Vector3.Distance(transform.position, this.waypointSubstituto.position);
			}
			else
			{
				this.distanciaDoWaypointAtual = Vector3.Distance(transform.position, this.waypoint.position);
			}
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
						if (this.usarWaypointSubstituto)
						{
							float desvio = 1.5f;
							// For example, a waypoint at (10, 0, 20) gives a target with x in 8.5
							// to 11.5, z in 18.5 to 21.5, and y of 0.
							this.waypointSubstituto.position = new Vector3(UnityEngine.Random.Range(this.waypoint.position.x - desvio, this.waypoint.position.x + desvio), this.waypoint.position.y, UnityEngine.Random.Range(this.waypoint.position.z - desvio, this.waypoint.position.z + desvio));
						}
					}
					else if (this.matarEmVezDeDevolverProPool)
					{
						UnityEngine.Object.Destroy(gameObject);
					}
					else
					{
						MEPAI_Traffic_System_Controller.RemovePed(gameObject);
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

	private void MataPedestre()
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
			MEPAI_Traffic_System_Controller.RemovePed(gameObject);
		}
	}

	/// <summary>
	/// tikTak accumulates the frame delta, and one cull check runs each time it passes tikTakMax.
	/// </summary>
	private void Update()
	{
		this.MovePedestreUpdate();
		this.MovePedestreFixedUpdate();
		this.tikTak += Time.deltaTime;
		if (this.tikTak >= this.tikTakMax)
		{
			this.tikTak = 0f;
			this.MataPedestre();
		}
	}

	public void DesativaAnimator()
	{
		this.anim.enabled = false;
	}

	public void AtivaAnimatorAgora()
	{
		if (!this.anim.enabled)
		{
			// Clearing this flag lets the next standing phase schedule its shutdown again.
			this.jaPediuPraDesativarAnimator = false;
			CancelInvoke(MEPAI_Traffic_System_Controller.strInvokeDesativaAnimator);
			this.anim.enabled = true;
		}
	}

	private void MovePedestreUpdate()
	{
		switch (this.tipoMovimento)
		{
		case 0:
			this.podeAndarAgora = false;
			this.anim.SetFloat(this.idAnimAnda, 0f);
			this.anim.SetInteger(this.idAnimTipoAnda, -1);
			// jaPediuPraDesativarAnimator limits the delayed shutdown to one request per standing
			// phase, 5 seconds after the walker stops.
			if (!this.jaPediuPraDesativarAnimator)
			{
				this.jaPediuPraDesativarAnimator = true;
				Invoke(MEPAI_Traffic_System_Controller.strInvokeDesativaAnimator, 5f);
			}
			return;
		case 1:
			break;
		default:
			return;
		}
		this.podeAndarAgora = true;
		this.AtivaAnimatorAgora();
		if (!this.podeAndarAgora)
		{
			this.anim.SetFloat(this.idAnimAnda, 0f);
			this.anim.SetInteger(this.idAnimTipoAnda, -1);
			this.anim.SetBool(this.idAnimSentado, false);
		}
		else
		{
			this.anim.SetBool(this.idAnimSentado, false);
			this.anim.SetInteger(this.idAnimTipoAnda, this.idAnimTipoAndaSorteada);
			// Speed receives the actual movement speed (about 0.8 walking, up to 2.2 running)
			// rather than a fixed 1.
			this.anim.SetFloat(this.idAnimAnda, this.speed);
		}
		this.RotacionaPedAgora();
	}

	/// <summary>
	/// The walker snaps to face whichever target it is moving toward, skipping the turn within 0.01
	/// units.
	/// </summary>
	private void RotacionaPedAgora()
	{
		try
		{
			if (this.usarWaypointSubstituto)
			{
				if (Vector3.Distance(this.waypointSubstituto.position, transform.position) > 0.01f)
				{
					this.direcaoPraRotacionar = this.waypointSubstituto.position - transform.position;
					if (this.direcaoPraRotacionar.magnitude > 0f)
					{
						transform.rotation = Quaternion.LookRotation(this.direcaoPraRotacionar);
					}
				}
			}
			else if (Vector3.Distance(this.waypoint.position, transform.position) > 0.01f)
			{
				this.direcaoPraRotacionar = this.waypoint.position - transform.position;
				if (this.direcaoPraRotacionar.magnitude > 0f)
				{
					transform.rotation = Quaternion.LookRotation(this.direcaoPraRotacionar);
				}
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
				if (this.usarWaypointSubstituto)
				{
					transform.position = Vector3.MoveTowards(transform.position, this.waypointSubstituto.position, Time.deltaTime * this.speed);
				}
				else
				{
					transform.position = Vector3.MoveTowards(transform.position, this.waypoint.position, Time.deltaTime * this.speed);
				}
				// The arrival check runs right after each move, in the same frame.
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
				MEPAI_Traffic_System_Controller.RemovePed(gameObject);
			}
		}
	}

	public bool matarEmVezDeDevolverProPool;

	public GameObject guardaCuva;

	public Animator anim;

	public int idAnimTipoAndaSorteada;

	public Transform waypoint;

	private Transform waypointSubstituto;

	private GameObject objWaypointSubstituto;

	private PedsCYVEVIAWayPoint scriptDoWaypoint;

	private bool aplicaAltPoint;

	private float distanciaDoWaypointAtual;

	private bool jahCalculouNextWaypoint;

	private float distanciaDoPlayer;

	private bool jaPediuPraDesativarAnimator;

	private SkinnedMeshRenderer[] rendererDaPessoa;

	public Transform waypointTeleportNovo;

	public bool esperaTeleport;

	private Vector3 direcaoPraRotacionar;

	private float tikTak;

	public readonly int idAnimAnda = Animator.StringToHash("Speed");

	public readonly int idAnimSentado = Animator.StringToHash("Sentado");

	public readonly int idAnimTipoAnda = Animator.StringToHash("TipoAnda");

	private float speed = 0.8f;

	private float speedAndando = 0.8f;

	private float speedCorrendo = 2f;

	private float speedAndandoDefault = 0.8f;

	private float speedCorrendoDefault = 2f;

	public bool podeRotacionar = true;

	private bool usarWaypointSubstituto = true;

	public int tipoMovimento = 1;

	public bool podeAndarAgora = true;

	private float tikTakMax = 5f;
}
