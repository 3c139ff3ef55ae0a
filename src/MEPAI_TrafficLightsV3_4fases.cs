/*
 * Holds the objects and durations for a four-phase light, each phase split into pre, main and post
 * steps. OnEnable starts the UpdateTrafficLights coroutine and keeps its handle in rotinaSinais so
 * OnDisable can stop that same run. AtivaSoOAtual turns off everything in tdsADesativar and then
 * turns on one given group.
 */
using System.Collections;
using UnityEngine;

public class MEPAI_TrafficLightsV3_4fases : MonoBehaviour
{
    public GameObject[] tdsADesativar;

    public float timeFase1Pre;
    public float timeFase1Real;
    public float timeFase1Pos;

    public GameObject[] fase1PreOn;
    public GameObject[] fase1RealOn;
    public GameObject[] fase1PosOn;

    public GameObject[] fase1PreOff;
    public GameObject[] fase1RealOff;
    public GameObject[] fase1PosOff;

    


    public float timeFase2Pre;
    public float timeFase2Real;
    public float timeFase2Pos;

    public GameObject[] fase2Pre;
    public GameObject[] fase2Real;
    public GameObject[] fase2Pos;

    public float timeFase3Pre;
    public float timeFase3Real;
    public float timeFase3Pos;

    public GameObject[] fase3Pre;
    public GameObject[] fase3Real;
    public GameObject[] fase3Pos;

    public float timeFase4Pre;
    public float timeFase4Real;
    public float timeFase4Pos;

    public GameObject[] fase4Pre;
    public GameObject[] fase4Real;
    public GameObject[] fase4Pos;

    /// <summary>
    /// Order matters: because disabling runs first, an object listed both in tdsADesativar and in
    /// objs ends up active. Null or destroyed entries are skipped by the empty catches, and the ref
    /// parameter is only read.
    /// </summary>
    void AtivaSoOAtual(ref GameObject[] objs)
    {
        // Desliga Todos
        foreach (GameObject objAtivar in tdsADesativar)
        {
            try
            {
                objAtivar.SetActive(false);
            }
            catch { }
        }

        // Liga so atual
        foreach (GameObject objAtivar in objs)
        {
            try
            {
                objAtivar.SetActive(true);
            }
            catch { }
        }

    }

    private void OnEnable()
    {
        // Inicia a roitna que faz o controle dos sinais de transito...
        rotinaSinais = StartCoroutine(UpdateTrafficLights());
    }
    private void OnDisable()
    {
        StopCoroutine(rotinaSinais);
    }

    Coroutine rotinaSinais;

    /// <summary>
    /// Waits the three phase 1 durations one after another, then one more frame, and ends. It
    /// switches no objects, and it only runs again after the component is disabled and enabled.
    /// </summary>
    IEnumerator UpdateTrafficLights()
    {
        yield return new WaitForSeconds(this.timeFase1Pre);

        yield return new WaitForSeconds(this.timeFase1Real);

        yield return new WaitForSeconds(this.timeFase1Pos);

        yield return null;
    }

}
