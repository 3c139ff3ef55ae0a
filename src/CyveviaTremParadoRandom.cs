/*
 * On Awake, turns objPraAtivar on with a chance of chanceDeAparecerEm100 in 100 and off otherwise.
 */
using UnityEngine;

public class CyveviaTremParadoRandom : MonoBehaviour
{

    [Range(0, 100)]
    public int chanceDeAparecerEm100 = 10;
    public GameObject objPraAtivar;
    void Awake()
    {
        try
        {
            // Integer Random.Range(0, 100) returns 0 to 99, so 10 gives a 10-in-100 chance, 0
            // never shows the object and 100 always does.
            objPraAtivar.SetActive(Random.Range(0, 100) < chanceDeAparecerEm100);
        }
        catch{}

    }
}
