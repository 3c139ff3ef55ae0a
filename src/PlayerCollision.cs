/*
 * Forwards trigger contacts with AI buses to their collision handler while collisions are globally
 * enabled.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (MEPAI_Traffic_System_Controller.collisionsActivated && other.CompareTag("AIBus"))
		{
			try
			{
				other.GetComponent<NovoAI_SegueWaypoint>().MakeTheCollision();
			}
			catch
			{
			}
		}
	}
}
