/*
 * Steps through lightSections in a loop, holding each section for clockInSeconds. Awake shows
 * section 0, Update counts elapsed time and advances the index with wrap-around, and
 * UpdateTrafficLights switches objects so only the current section's objsToEnable are on and its
 * objsToDisable are off.
 */
using UnityEngine;

public class MEPAI_TrafficLights2 : MonoBehaviour
{

    [System.Serializable]    
    public class trafficLightsSections
    {
        public trafficLightsObjects objs;
    }

    [System.Serializable]
    public class trafficLightsObjects
    {        
        public GameObject[] objsToEnable;
        public GameObject[] objsToDisable;
    }
    
    public trafficLightsSections[] lightSections;
    public int clockInSeconds = 2;
    
	float temporizadorCicloAtual = 0f;

    int cicloAtual = 0;
    int totalDeCiclos = 0;

    // Use this for initialization
    void Awake()
    {
        // At least one section is required, because UpdateTrafficLights reads
        // lightSections[cicloAtual] even when the array is empty.
        totalDeCiclos = lightSections.Length;
        UpdateTrafficLights();
    }

    private void Update()
    {
        // Se estoruar o tempo eu troco de ciclo e reseto...
        temporizadorCicloAtual += Time.deltaTime;
        // Resetting to 0 instead of subtracting drops the overshoot, so each section lasts
        // clockInSeconds plus part of a frame.
        if (temporizadorCicloAtual > clockInSeconds)
        {
            // Reset
            temporizadorCicloAtual = 0f;

            // Control Limits
            cicloAtual += 1;            
            // With 3 sections the index runs 0, 1, 2, 0, and so on.
            if (cicloAtual > totalDeCiclos-1)
                cicloAtual = 0;            

            // Update lights
            UpdateTrafficLights();
        }
    }

    void UpdateTrafficLights()
    {
        // Desliga Todas
        for (int i = 0; i < totalDeCiclos; i++)
        {
            foreach (GameObject obj in lightSections[i].objs.objsToEnable)
            {
                // Each empty catch skips a missing or destroyed entry and carries on with the rest
                // of the array.
                try
                {         
                    obj.SetActive(false);
                }
                catch { }
            }
        }

        // Liga so atual
        foreach (GameObject obj in lightSections[cicloAtual].objs.objsToEnable)
        {
            try
            {
                obj.SetActive(true);
            }
            catch { }
        }        

        // Desliga os do ciclo atual
        foreach (GameObject obj in lightSections[cicloAtual].objs.objsToDisable)
        {
            try
            {
                obj.SetActive(false);
            }
            catch { }
        }
    }
}
