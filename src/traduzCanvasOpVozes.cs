/*
 * Translates the passenger-voice options panel to English in Awake when the saved "idioma" setting
 * is exactly "en-US". Otherwise the panel keeps its authored text.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class traduzCanvasOpVozes : MonoBehaviour {

    public Text textoFrequencia;
    public Text txSaudacoes;
    public Text txDespedidas;
    public Text	txPassouDoPonto;
    public Text	txVelocidadeAlta;
    public Text	txVelocidadeBaixa;
    public Text	txReclamacoes;
    public Text	txFreadas;
    public Text	txFreq2;


    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {
        
            // One try covers all nine captions. Its empty catch means an unassigned field silently
            // leaves that label and every later one untranslated.
            try { 

                textoFrequencia.text = "Talking frequency";
                txSaudacoes.text = "Welcome";
                txDespedidas.text = "Exiting";
                txPassouDoPonto.text = "Did not stop";
                txVelocidadeAlta.text = "High speed";
                txVelocidadeBaixa.text = "Low speed";
                txReclamacoes.text = "Complaints";
                txFreadas.text = "Braking";
                txFreq2.text = "Slide to the right to increase the waiting time before each person talks";

            } catch (Exception) {
            
            }
        
        }
    }
}
