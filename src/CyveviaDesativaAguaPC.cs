/*
 * Destroys its GameObject at Awake unless the saved "agua" setting is 2; the default is 1.
 */
using UnityEngine;

public class CyveviaDesativaAguaPC : MonoBehaviour
{
    void Awake()
    {
        if (CyveviaPrefs.GetInt("agua", 1) != 2)
        {
            Destroy(gameObject);
        }
    }
}
