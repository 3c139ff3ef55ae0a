/*
 * Sets the English captions of the PC canvas controls once, when the component wakes. Awake reads
 * the saved language under key "idioma", with "en-US" as the fallback, and passes it to
 * AplicaTraducao. Only the exact string "en-US" triggers a change, so any other value leaves the
 * text typed in the Inspector.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TraduzCanvasPC : MonoBehaviour {

    public Text Entrada;
    public Text Letreiros;
    public Text Controles;
    public Text HoraEClima;
    public Text Sair;
    public Text Teclado;
    public Text Mouse;
    public Text TecladoNumerico;
    public Text MouseETeclado;
    public Text VolanteLogitech;
    public Text VolanteThrustmaster;
    public Text VolanteGenerico;

    public Text SensibilidadeTeclado;
    public Text SeuOnibus;
    public Text AjusteDoBanco;
    public Text SalvarJogo;
    public Text CarregarJogo;
    public Text Relatorio;

    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            // Assignments run top to bottom inside one try. If a Text field is left unassigned,
            // reading it throws and the empty catch swallows the exception. Every caption below
            // that line then keeps its Inspector text, while those above stay translated.
            try {
                
                Entrada.text = "Start Screen";
                Letreiros.text = "Destination";
                Controles.text = "Controls";
                HoraEClima.text = "Time and Date";
                Sair.text = "Exit Game";
                Teclado.text = "Keyboard";
                Mouse.text = "Mouse";
                TecladoNumerico.text = "Numeric Keypad";
                MouseETeclado.text = "Mouse + Keyboard";
                VolanteLogitech.text = "St Wheel Logitech";
                VolanteThrustmaster.text = "St Thrustmaster";
                VolanteGenerico.text = "Generic St Wheel";
                SensibilidadeTeclado.text = "Keyboard Sens.";
                SeuOnibus.text = "Your Bus";
                AjusteDoBanco.text = "Seat Adjustment";
                SalvarJogo.text = "Save game...";
                CarregarJogo.text = "Load game..";
                Relatorio.text = "Record";
            
            } catch (Exception) {
            
            }
        
        }
    }
}
