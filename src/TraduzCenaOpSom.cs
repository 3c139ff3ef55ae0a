/*
 * Switches the sound-options scene labels to English in Awake when the saved "idioma" value equals
 * "en-US". Other languages keep the text authored in the scene.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaOpSom : MonoBehaviour {

    public Text btVoltar;
    public Text somAmbiente;
    public Text somCarros;
    public Text somTrepidacoes;
    public Text somParadaSolicitada;
    public Text somPassEntreSi;
    public Text somArDoFreio;
    public Text somPassMotorista;
    public Text somValidadorCatraca;
    public Text opFrequenciasVozes;


    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            // All ten captions share one try with an empty catch, so a missing reference silently
            // stops the ones after it. Fields are not assigned in declaration order, which decides
            // which labels are still translated after such a failure.
            try {

                btVoltar.text = "Back";
                somAmbiente.text = "Environment sounds";
                somCarros.text = "Traffic car sounds";
                somTrepidacoes.text = "Trepidations of bus body/chassi";
                somParadaSolicitada.text = "Stop requested sound";
                somValidadorCatraca.text = "Card validator and turnstile";
                somArDoFreio.text = "Braking air sound";
                somPassEntreSi.text = "People talking to each other";
                somPassMotorista.text = "People talking to driver";
                opFrequenciasVozes.text = "Talking frequency";

            } catch (Exception) {

            }

        }
    }
}
