/*
 * Switches a fan AudioSource on after the bus has moved long enough, and off once it has stood
 * still until the timer empties.
 */
using UnityEngine;
using Cyvevia;

public class CYVEVIALigaVentoinhaMotor : MonoBehaviour
{
    public float tempoPraLigarAVentoinha = 120;

    public CYVEVIAControlesBus scriptControlesBus;

    public AudioSource ventoinha;

    public float contadorTempoBusAndando;

    private void Awake()
    {
        if (scriptControlesBus == null)
        {
            scriptControlesBus = GetComponent<CYVEVIAControlesBus>();
        }

        // Gives each instance a ±30% spread, so the default of 120 becomes 84 to 156 seconds.
        tempoPraLigarAVentoinha = UnityEngine.Random.Range(tempoPraLigarAVentoinha * 0.7f, tempoPraLigarAVentoinha * 1.3f);

        ventoinha.enabled = false;
    }

    private void Update()
    {
        if (scriptControlesBus.speedkmh >= 2)
        {
            // Capping the counter means the fan keeps running for at most one threshold's worth of
            // seconds after the bus stops.
            contadorTempoBusAndando = Mathf.Min(contadorTempoBusAndando + Time.deltaTime, tempoPraLigarAVentoinha);
        }
        else
        {
            contadorTempoBusAndando -= Time.deltaTime;
        }

        // The fan goes off only when the counter drops below zero, so it stays on while the
        // counter drains.
        if (contadorTempoBusAndando < 0)
        {
            contadorTempoBusAndando = 0;
            ventoinha.enabled = false;
            return;
        }

        if (contadorTempoBusAndando >= tempoPraLigarAVentoinha)
        {
            ventoinha.enabled = true;
        }
    }
}
