/*
 * Reads the saved "agua" setting once at Awake. A value of 0 removes WaterBasicCYVEVIA and this
 * component, while 1 and 2 remove only this component. Any other value leaves everything in place.
 */
using UnityEngine;

public class CyveviaDesativaAguaSimples2 : MonoBehaviour
{
    void Awake()
    {
        switch (CyveviaPrefs.GetInt("agua", 1))
        {
            case 0:
                try
                {
                    Destroy(GetComponent<WaterBasicCYVEVIA>());
                }
                catch
                {

                }
                Destroy(this);
                break;

            case 1:
                Destroy(this);
                break;

            case 2:
                Destroy(this);
                break;

            default:
                break;
        }
    }
}
