/*
 * Waypoint node for pedestrian paths that holds a next and an alternative target. At Start, an end
 * node with no next borrows the next of any waypoint within 0.3 units. Its trigger redirects
 * passenger pedestrians that walk into it. The whole node is destroyed in Awake when the
 * controller allows zero pedestrians.
 */
using System;
using System.Collections;
using UnityEngine;

public class PedsCYVEVIAWayPoint : MonoBehaviour
{
	private void ChecaPraAssumirNextWaypoint()
	{
		if (this.ehFinal && !this.nextWayPoint)
		{
			// The first non-null next found wins. Colliders without this component throw inside
			// the try block and are skipped.
			Collider[] colisoresSobrepostos = Physics.OverlapSphere(transform.position, 0.3f);
			for (int i = 0; i < colisoresSobrepostos.Length; i++)
			{
				if (!this.nextWayPoint)
				{
					try
					{
						this.nextWayPoint = colisoresSobrepostos[i].GetComponent<PedsCYVEVIAWayPoint>().nextWayPoint;
					}
					catch
					{
					}
				}
			}
		}
	}

	/// <summary>
	/// A start node sets itself as the next of any overlapping end node that lacks one.
	/// </summary>
	private void ChecaPraAssumirNextWaypointDoOutro()
	{
		if (this.ehInicio)
		{
			foreach (Collider coll in Physics.OverlapSphere(transform.position, 0.3f))
			{
				PedsCYVEVIAWayPoint pathSobreposto = coll.GetComponent<PedsCYVEVIAWayPoint>();
				if (!pathSobreposto.nextWayPoint && pathSobreposto.ehFinal)
				{
					pathSobreposto.nextWayPoint = transform;
				}
			}
		}
	}

	private void Start()
	{
		this.ChecaPraAssumirNextWaypoint();
	}

	private IEnumerator ChecaPathsTemporariamente()
	{
		this.ChecaPraAssumirNextWaypoint();
		yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 20f));
		yield break;
	}

	private void Awake()
	{
		if (MEPAI_Traffic_System_Controller.maxPeds == 0)
		{
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawCube(transform.position, new Vector3(1.3f, 1.3f, 1.3f));
	}

	/// <summary>
	/// Start nodes and untagged colliders are ignored. A pedestrian is redirected only if it has no
	/// waypoint or is heading to this node, taking the alternative about one time in three. With no
	/// next, the pedestrian is removed.
	/// </summary>
	private void OnTriggerEnter(Collider pedQueEntrou)
	{
		if (!this.ehInicio && pedQueEntrou.CompareTag("CYVEVIAPeds"))
		{
			this.scriptDoAI = pedQueEntrou.GetComponent<PedsCYVEVIASegueWayPoint>();
			if (this.nextWayPoint)
			{
				if (!this.scriptDoAI.waypoint || this.scriptDoAI.waypoint.transform == transform)
				{
					bool aplicaAltPoint = false;
					if (this.altWayPoint)
					{
						aplicaAltPoint = (10f < UnityEngine.Random.Range(0f, 15f));
					}
					if (aplicaAltPoint)
					{
						this.scriptDoAI.waypoint = this.altWayPoint;
						return;
					}
					this.scriptDoAI.waypoint = this.nextWayPoint;
					return;
				}
			}
			else
			{
				MEPAI_Traffic_System_Controller.RemovePed(pedQueEntrou.gameObject);
			}
		}
	}

	public Transform nextWayPoint;

	private PedsCYVEVIASegueWayPoint scriptDoAI;

	public Transform altWayPoint;

	public bool ehFinal;

	public bool ehInicio;

	private PedsCYVEVIAWayPoint scriptDoPathSobreposto;
}
