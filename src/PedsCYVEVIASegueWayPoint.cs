/*
 * Drives a pooled passenger pedestrian that walks a chain of waypoint transforms, stands or sits,
 * waves, and returns itself to a pool when its path ends or it is far from the camera. Update
 * decides each frame whether motion is allowed by writing podeMoverFixedUpdate, and it sets the
 * animator parameters. FixedUpdate moves and turns the body toward waypoint only while that flag
 * is set. OnTriggerStay writes the overlap flags shared with neighbouring pedestrians, and
 * LateUpdate clears temGenteSobreposta again. OnDisable returns the runtime fields to their
 * starting values so a reused instance begins from defaults.
 */
using System;
using UnityEngine;

public class PedsCYVEVIASegueWayPoint : MonoBehaviour
{
	/// <summary>
	/// Each component lookup sits in its own try block, so one failing lookup leaves only that
	/// field unset and the later lookups still run.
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
			this.scriptPassageiro = GetComponent<Passageiros>();
		}
		catch
		{
			this.scriptPassageiro = null;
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
			this.colisorPed = GetComponent<CapsuleCollider>();
		}
		catch
		{
		}
		try
		{
			foreach (Rigidbody rigidbody in GetComponentsInChildren<Rigidbody>())
			{
				rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
			}
		}
		catch
		{
		}
	}

	private void OnEnable()
	{
		// Integer Random.Range excludes its upper bound, so the walk style is 0 to 3. It is drawn
		// again on every enable, so a pooled pedestrian can change gait between uses.
		this.idAnimTipoAndaSorteada = UnityEngine.Random.Range(0, 4);
		// The repeating method name comes from the controller's shared string, and OnDisable
		// cancels that same name. The first delay and the repeat interval are drawn separately
		// from 7 to 15 seconds, which spreads the checks across pedestrians.
		InvokeRepeating(MEPAI_Traffic_System_Controller.strMataPedestre, UnityEngine.Random.Range(7f, 15f), UnityEngine.Random.Range(7f, 15f));
	}

	private void OnDisable()
	{
		// The pose goes back to the origin, and tipoMovimento returns to 0 (standing), so the next
		// user of this instance must set a waypoint and a movement type.
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		this.tahSentado = false;
		this.podeRotacionar = true;
		this.waypoint = null;
		this.scriptDoWaypoint = null;
		this.aplicaAltPoint = false;
		this.distanciaDoWaypointAtual = 0f;
		this.jahCalculouNextWaypoint = false;
		this.temGenteNaFrenteAndando = false;
		this.temGenteSobreposta = false;
		this.scriptAndanteSobreposto = null;
		this.transformAndanteSobreposto = null;
		this.distanciaDoPlayer = 0f;
		this.pessoaQueTaNaFrente = null;
		this.podeMoverFixedUpdate = true;
		this.waypointTeleportNovo = null;
		this.tipoMovimento = 0;
		this.esperaTeleport = false;
		this.podeAndarAgora = true;
		this.direcaoPraRotacionar = Vector3.zero;
		CancelInvoke(MEPAI_Traffic_System_Controller.strMataPedestre);
	}

	/// <summary>
	/// This expects Awake to have filled anim and rendererDaPessoa. The animator and every skinned
	/// renderer are switched together, so while no camera sees this object neither animation nor
	/// skinning runs.
	/// </summary>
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
	/// This is an arrival check. Within 0.5 units of waypoint the next target is picked once, and
	/// jahCalculouNextWaypoint blocks repeat picks while the pedestrian is still inside that
	/// radius. The flag clears on a later call from outside the radius, normally the first call
	/// after switching to a farther waypoint. Exceptions are swallowed, so a null waypoint simply
	/// does nothing.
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
							// A float in 0 to 15 exceeds 10 about one time in three, so the
							// alternative branch is taken roughly a third of the time.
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
					else if (this.ehPedNoPonto)
					{
						PassageirosPool.RemovePassageiro(gameObject);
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

	/// <summary>
	/// Passengers that have already boarded (jaEntrou) are never culled. Otherwise, being farther
	/// from the camera than the spawn distance returns the pedestrian to the passenger pool or to
	/// the controller.
	/// </summary>
	private void MataPedestre()
	{
		if (this.scriptPassageiro.jaEntrou)
		{
			return;
		}
		this.distanciaDoPlayer = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
		if (this.distanciaDoPlayer > MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawnPED)
		{
			if (this.ehPedNoPonto)
			{
				PassageirosPool.RemovePassageiro(gameObject);
				return;
			}
			MEPAI_Traffic_System_Controller.RemovePed(gameObject);
		}
	}

	private void FixedUpdate()
	{
		this.MovePedestreFixedUpdate();
	}

	/// <summary>
	/// This runs only while free to walk and not getting off. Another pedestrian within 0.25 units
	/// marks this one as overlapping and flags the other as blocked. Both pedestrians receive this
	/// callback, so the one whose callback runs last keeps moving and the other holds.
	/// </summary>
	private void OnTriggerStay(Collider c)
	{
		try
		{
			if (this.podeAndarAgora && !this.scriptPassageiro.vaiDescer && c.CompareTag("CYVEVIAPeds"))
			{
				this.transformAndanteSobreposto = c.gameObject.transform;
				this.scriptAndanteSobreposto = c.gameObject.GetComponent<PedsCYVEVIASegueWayPoint>();
				if (this.scriptAndanteSobreposto.podeAndarAgora && Vector3.Distance(transform.position, this.transformAndanteSobreposto.position) < 0.25f)
				{
					this.temGenteSobreposta = true;
					this.scriptAndanteSobreposto.temGenteSobreposta = false;
					this.scriptAndanteSobreposto.temGenteNaFrenteAndando = true;
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Clearing this flag every frame means it holds only for the frame in which OnTriggerStay set
	/// it.
	/// </summary>
	private void LateUpdate()
	{
		this.temGenteSobreposta = false;
	}

	/// <summary>
	/// Motion is allowed when nobody blocks ahead, or when this pedestrian won an overlap, and only
	/// if walking is allowed and tipoMovimento is not 0.
	/// </summary>
	private void Update()
	{
		this.podeMoverFixedUpdate = false;
		if (!this.temGenteNaFrenteAndando || this.temGenteSobreposta)
		{
			if (this.podeAndarAgora && this.tipoMovimento != 0)
			{
				this.podeMoverFixedUpdate = true;
			}
		}
		this.MovePedestreUpdate();
	}

	public void DesativaAnimator()
	{
		this.anim.enabled = false;
	}

	/// <summary>
	/// CancelInvoke drops every pending delayed shutdown queued while the pedestrian was standing,
	/// so the animator stays on once walking starts.
	/// </summary>
	public void AtivaAnimatorAgora()
	{
		if (!this.anim.enabled)
		{
			CancelInvoke("DesativaAnimator");
			this.anim.enabled = true;
		}
	}

	/// <summary>
	/// Waving happens only while standing. It picks wave variant 0 or 1 and clears the wave bool 2
	/// seconds later.
	/// </summary>
	public void AcenaRapidinho()
	{
		if (this.tipoMovimento != 0)
		{
			return;
		}
		this.scriptPassageiro.jaAcenou = true;
		this.AtivaAnimatorAgora();
		this.anim.SetInteger(this.idTipoAnimAcenando, UnityEngine.Random.Range(0, 2));
		this.anim.SetBool(this.idAcenando, true);
		Invoke("ResetaAcenacao", 2f);
	}

	private void ResetaAcenacao()
	{
		this.anim.SetBool(this.idAcenando, false);
	}

	/// <summary>
	/// tipoMovimento 0 means standing or sitting and 1 means walking. Other values, such as 2 for a
	/// teleport, leave the animator untouched here.
	/// </summary>
	private void MovePedestreUpdate()
	{
		switch (this.tipoMovimento)
		{
		case 0:
			this.podeAndarAgora = false;
			this.anim.SetFloat(this.idAnimAnda, 0f);
			this.anim.SetInteger(this.idAnimTipoAnda, -1);
			this.anim.SetBool(this.idAnimSentado, this.tahSentado);
			if (this.anim.enabled)
			{
				// While standing, this Invoke is issued on every frame the animator is still
				// enabled. AtivaAnimatorAgora cancels all of them at once.
				Invoke("DesativaAnimator", 15f);
			}
			return;
		case 1:
			break;
		default:
			return;
		}
		// A blocked walker plays idle (Speed 0, TipoAnda -1). A free walker wakes the animator and
		// plays its drawn gait at Speed 1.
		if (this.temGenteNaFrenteAndando || !this.podeAndarAgora || this.temGenteSobreposta)
		{
			this.anim.SetFloat(this.idAnimAnda, 0f);
			this.anim.SetInteger(this.idAnimTipoAnda, -1);
			this.anim.SetBool(this.idAnimSentado, false);
		}
		else
		{
			this.AtivaAnimatorAgora();
			this.anim.SetBool(this.idAnimSentado, false);
			this.anim.SetInteger(this.idAnimTipoAnda, this.idAnimTipoAndaSorteada);
			this.anim.SetFloat(this.idAnimAnda, 1f);
		}
		this.RotacionaPedAgora();
	}

	/// <summary>
	/// The pedestrian snaps to face the waypoint with no smoothing. It is skipped within 0.01 units
	/// so LookRotation never gets a near-zero direction.
	/// </summary>
	private void RotacionaPedAgora()
	{
		if (Vector3.Distance(this.waypoint.position, transform.position) > 0.01f)
		{
			this.direcaoPraRotacionar = this.waypoint.position - transform.position;
			if (this.direcaoPraRotacionar.magnitude > 0f)
			{
				transform.rotation = Quaternion.LookRotation(this.direcaoPraRotacionar);
			}
		}
	}

	private void MovePedestreFixedUpdate()
	{
		if (!this.podeMoverFixedUpdate)
		{
			return;
		}
		switch (this.tipoMovimento)
		{
		case 1:
			this.RotacionaPedAgora();
			// Time.deltaTime returns the fixed step inside FixedUpdate, so speed is in units per
			// second. With the default 0.1, that is 0.1 units per second.
			transform.position = Vector3.MoveTowards(transform.position, this.waypoint.position, Time.deltaTime * this.speed);
			return;
		case 2:
			// A teleport jumps straight to waypointTeleportNovo and then resumes normal walking on
			// the next step.
			transform.position = this.waypointTeleportNovo.position;
			this.tipoMovimento = 1;
			return;
		default:
			return;
		}
	}

	public Animator anim;

	public int idAnimTipoAndaSorteada;

	public bool tahSentado;

	public Transform waypoint;

	private PedsCYVEVIAWayPoint scriptDoWaypoint;

	private bool aplicaAltPoint;

	private float distanciaDoWaypointAtual;

	private bool jahCalculouNextWaypoint;

	public bool temGenteNaFrenteAndando;

	public bool temGenteSobreposta;

	public PedsCYVEVIASegueWayPoint scriptAndanteSobreposto;

	public Transform transformAndanteSobreposto;

	private float distanciaDoPlayer;

	public bool ehPedNoPonto;

	public Collider pessoaQueTaNaFrente;

	private SkinnedMeshRenderer[] rendererDaPessoa;

	public Transform waypointTeleportNovo;

	private Passageiros scriptPassageiro;

	/// <summary>
	/// 0 is standing, 1 is walking toward waypoint, and 2 is a one-step teleport that then becomes
	/// 1.
	/// </summary>
	public int tipoMovimento;

	public GameObject posicaoDosRaycast;

	public bool esperaTeleport;

	private CapsuleCollider colisorPed;

	private Vector3 direcaoPraRotacionar;

	/// <summary>
	/// The Animator parameter hashes are computed once per instance, so each SetFloat, SetInteger
	/// or SetBool call avoids a string lookup.
	/// </summary>
	public readonly int idAnimAnda = Animator.StringToHash("Speed");

	public readonly int idAnimSentado = Animator.StringToHash("Sentado");

	public readonly int idAnimTipoAnda = Animator.StringToHash("TipoAnda");

	public readonly int idAcenando = Animator.StringToHash("Acenando");

	public readonly int idTipoAnimAcenando = Animator.StringToHash("tipoAnimAcenando");

	public float speed = 0.1f;

	public bool podeRotacionar = true;

	public bool podeMoverFixedUpdate = true;

	public bool podeAndarAgora = true;
}
