/*
 * Gives the extra-settings scene its English captions. Awake reads the saved "idioma" value with
 * "en-US" as the fallback, and AplicaTraducao changes text only on an exact "en-US" match. Every
 * other language keeps the Inspector text.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class traduzCenaExtras2 : MonoBehaviour {

    public Text btVoltar;
    public Text textoInverterPedaisAceleradorEmbreagemT;
    public Text textoUsarTurboAudioSource;
    public Text multiplicadorFreio;
    public Text usarCamera2;
    public Text usarNovoControleAutomaticos;
    public Text avisoNovoControleAuto;
    public Text usarFreioSimplesBT5;
    public Text usarSteeringHelp;
    public Text carregarTilesContinuamente;
	public Text mostrarConfigsAvancadas;
    public Text mostrarConfigsAvancadas2;

    void Awake () {

		AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {
        
            // Assignments follow their own order, not the field order, and one try with an empty
            // catch wraps them. An unassigned field throws, and every caption after it stays
            // untranslated while those before keep their new text.
            try { 

                btVoltar.text = "Back";
                usarNovoControleAutomaticos.text = "Use new control on automatic buses (experimental)";
                avisoNovoControleAuto.text = "If you check this, use 1st gear button to engage D";
                textoInverterPedaisAceleradorEmbreagemT.text = "Invert throttle/clutch on Thrustmaster";
                textoUsarTurboAudioSource.text = "Use extra sound while in high RPM on some buses";
                multiplicadorFreio.text = "Brake multiplier on hard pedal (G29/920):";
                usarCamera2.text = "Use extra camera on second monitor (PC)";
                usarFreioSimplesBT5.text = "Use simpler brake sound on T14 and VIP4";
                usarSteeringHelp.text = "Steering help (applies corrections on control)";
                carregarTilesContinuamente.text = "Continuously load tiles (avoid lacking scenery bug)";
				// Only the caption changes here; this class reads and writes no setting.
				mostrarConfigsAvancadas.text = "Show hidden options (NOT RECOMMENDED)";
                mostrarConfigsAvancadas2.text = "These options may reduce performance";

            } catch (Exception) {
            
            }
        
        }
    }
}
