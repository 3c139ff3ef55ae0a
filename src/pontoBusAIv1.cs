/*
 * If a blocking object is assigned, hides it at Start and then toggles its active state at random
 * intervals of 10 to 30 seconds, rescheduling itself each time.
 */
using UnityEngine;

public class pontoBusAIv1 : MonoBehaviour
{
    public GameObject objBloqueio;

    void Start()
    {
        if (objBloqueio == null)
        {
            return;
        }

        objBloqueio.SetActive(false);
        Invoke("AtivaParada", Random.Range(10f, 30f));
    }

    void AtivaParada()
    {
        objBloqueio.SetActive(!objBloqueio.activeInHierarchy);
        Invoke("AtivaParada", Random.Range(10f, 30f));
    }
}
