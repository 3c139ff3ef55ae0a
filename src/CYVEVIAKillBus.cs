/*
 * Hands each collider tagged AIBus that enters this trigger to the traffic controller's RemoveCar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CYVEVIAKillBus : MonoBehaviour
{
    private void OnTriggerEnter(Collider carroQueEntrou)
    {
        if (carroQueEntrou.CompareTag("AIBus"))
        {
            MEPAI_Traffic_System_Controller.RemoveCar(carroQueEntrou.gameObject);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // A fixed 10-unit cube at the object's position, ignoring scale and rotation.
        Gizmos.DrawCube(transform.position, new Vector3(10f, 10f, 10f));
    }
}
