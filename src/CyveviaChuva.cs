/*
 * Keeps a rain effect centred on the main camera and switches between three rain objects to match
 * the current rain state. Start caches the camera transform that Update needs, and destroys the
 * listed sound objects when MEPCONTROL.UsarEnviro() returns true. Each frame, Update reads
 * MEPCONTROL.TahChovendo and TipoChuva. It turns on the one matching rain object and turns off the
 * rest, or turns off all three when it is not raining.
 */
using UnityEngine;

public class CyveviaChuva : MonoBehaviour
{
    public GameObject chuvaLeve;
    public GameObject chuvaMedia;
    public GameObject chuvaPesada;
    public GameObject[] somDesativarComEnviro;
    private Transform targetASeguir;

    // Start is called before the first frame update
    void Start()
    {
        targetASeguir = Camera.main.transform;
        // Any exception here is swallowed. For example, if the sound array is null, Start still
        // finishes and the rain still follows the camera.
        try
        {
            if (MEPCONTROL.UsarEnviro())
            {
                foreach (GameObject som in somDesativarComEnviro)
                {
                    Destroy(som);
                }
            }
        }
        catch
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = targetASeguir.position;

        // Calls SetActive only when the state has to change.
        if (MEPCONTROL.TahChovendo)
        {
            // TipoChuva 1, 2 and 3 select light, medium and heavy rain. Any other value leaves the
            // three objects as they were.
            switch (MEPCONTROL.TipoChuva)
            {
                case 1:
                    if (!chuvaLeve.activeInHierarchy)
                        chuvaLeve.SetActive(true);

                    if (chuvaMedia.activeInHierarchy)
                        chuvaMedia.SetActive(false);

                    if (chuvaPesada.activeInHierarchy)
                        chuvaPesada.SetActive(false);
                    break;

                case 2:
                    if (chuvaLeve.activeInHierarchy)
                        chuvaLeve.SetActive(false);

                    if (!chuvaMedia.activeInHierarchy)
                        chuvaMedia.SetActive(true);

                    if (chuvaPesada.activeInHierarchy)
                        chuvaPesada.SetActive(false);
                    break;

                case 3:
                    if (chuvaLeve.activeInHierarchy)
                        chuvaLeve.SetActive(false);

                    if (chuvaMedia.activeInHierarchy)
                        chuvaMedia.SetActive(false);

                    if (!chuvaPesada.activeInHierarchy)
                        chuvaPesada.SetActive(true);
                    break;
            }
        }
        else
        {

            if (chuvaLeve.activeInHierarchy)
                chuvaLeve.SetActive(false);

            if (chuvaMedia.activeInHierarchy)
                chuvaMedia.SetActive(false);

            if (chuvaPesada.activeInHierarchy)
                chuvaPesada.SetActive(false);
        }
    }
}
