/*
 * Seats a driver model under this object. If none is assigned, it loads one from Resources and
 * places it at this position. It then marks the model seated, removes its tag and destroys its
 * Rigidbody, so physics no longer moves it.
 */
using UnityEngine;

public class spawnMotorista : MonoBehaviour {

    public GameObject cloneAI;

    // Use this for initialization
    void Start () {
        if (cloneAI == null)
        {
            cloneAI = Instantiate(Resources.Load("pedsAI/Model_M_Salesman"),
                transform.position, Quaternion.identity) as GameObject;
        }
        if (cloneAI != null)
        {
            cloneAI.GetComponent<PedsCYVEVIASegueWayPoint>().tipoMovimento = 0;
            cloneAI.GetComponent<PedsCYVEVIASegueWayPoint>().tahSentado = true;
            cloneAI.transform.SetParent(transform);
            cloneAI.tag = "Untagged";
            Destroy(cloneAI.GetComponent<Rigidbody>());
        }
    }
}
