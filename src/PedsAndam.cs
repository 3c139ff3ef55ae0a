/*
 * Moves a character toward a point. At Start the point is the position of the main camera orbit's
 * target. On each left click, a physics raycast from the mouse sets a new point, which is given to
 * the NavMeshAgent and is also approached directly by the per-frame lerp.
 */
using UnityEngine;
using UnityEngine.AI;

public class PedsAndam : MonoBehaviour
{
	Animator anim;
	NavMeshAgent agent;
	public Vector3 destination;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		agent = GetComponent<NavMeshAgent> ();

		destination = Camera.main.GetComponent<MouseOrbitCSHARP> ().Target.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each frame it covers the fraction speed*deltaTime of the remaining distance, so the
		// motion slows as it nears the point. This runs alongside the agent's own movement.
		transform.position = Vector3.Lerp (transform.position, destination, speed * Time.deltaTime);

		// The animator's Speed parameter follows the agent's velocity, not the lerp.
		anim.SetFloat (idAnimAnda, agent.velocity.magnitude);

		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
				agent.SetDestination (hit.point);
				destination = hit.point;
				transform.LookAt (hit.point);
			}
		}
	}

    int idAnimAnda = Animator.StringToHash("Speed");
	public float speed = 0.1f;
}
