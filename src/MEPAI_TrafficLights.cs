/*
 * Drives a two-phase light from one looping clock. Start sums eachPhaseTimer into the cycle length
 * and schedules UpdateTrafficLights once a second. Update advances the clock every frame and wraps
 * it once it passes that length. UpdateTrafficLights then shows each of the first two Phases
 * objects only while the clock is inside that phase's time window.
 */
using System.Collections;
using UnityEngine;

public class MEPAI_TrafficLights : MonoBehaviour
{

    // Total de The Time 
    float temporizadorTotal = 0f;
    float temporizadorFaseAtual = 0f;
    /// <summary>
    /// Sum of every entry in eachPhaseTimer, built once in Start, so later edits to eachPhaseTimer
    /// do not change the cycle length.
    /// </summary>
    int allPhasesTotalTime = 0;
    int faseAtual = -1;

    /// <summary>
    /// Phases[i] pairs with eachPhaseTimer[i] by index, so both arrays must list the phases in the
    /// same order.
    /// </summary>
    public GameObject[] Phases;
    public int[] eachPhaseTimer;
    

    void Start()
    {
        foreach (int temporizadorFase in eachPhaseTimer)
        {
            allPhasesTotalTime += temporizadorFase;
        }

        // The method is named by a string, so renaming UpdateTrafficLights stops the calls without
        // a compile error. The first call comes after 1 s and then one every 1 s.
        InvokeRepeating("UpdateTrafficLights", 1f, 1f);
    }

    IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }

    IEnumerator CYVEVIATrafficLight_Execute()
    {
        while (true)
        {
            // Reseta tudo novamente...
            if (temporizadorTotal > allPhasesTotalTime)
            {
                temporizadorTotal = 0;
            }

            // Adiciona 1 na fase atual e testa pra ver se já n passou do limite de phases                
            faseAtual += 1;
            if (faseAtual > Phases.Length - 1)
            {
                faseAtual = 0;                
            }

            // Desativa todas as fases...
            for (int i = 0; i < Phases.Length - 1; i++)
            {
                Phases[i].SetActive(false);
            }

            // Ativa atual...
            Phases[faseAtual].SetActive(true);

            yield return new WaitForSeconds(eachPhaseTimer[faseAtual]);
            
        }               
    }
    IEnumerator Tentativa2()
    {
        while (true)
        {
            for (int j = 0; j < Phases.Length - 1; j++)
            {
                // Desativa todas as fases...
                for (int i = 0; i < Phases.Length - 1; i++)
                {
                    Phases[i].SetActive(false);
                }
                Phases[j].SetActive(false);


                yield return new WaitForSeconds(eachPhaseTimer[j]);
            }
        }
        
    }

    // Update is called once per frame
    void Update()
    {               
        temporizadorTotal += Time.deltaTime;

        // Reseta tudo novamente...
        if (temporizadorTotal > allPhasesTotalTime)
        {
            temporizadorTotal = 0;
        }
    }

    void UpdateTrafficLights()
    {
        // With eachPhaseTimer {10, 5}, at 4 s only Phases[0] is on and at 12 s only Phases[1] is
        // on. The check runs once a second, so a switch can lag the clock by up to 1 s.
        Phases[0].gameObject.active = temporizadorTotal < eachPhaseTimer[0];
        Phases[1].gameObject.active = (temporizadorTotal < eachPhaseTimer[0] + eachPhaseTimer[1]) && (temporizadorTotal > eachPhaseTimer[0]);
        
    }
}
