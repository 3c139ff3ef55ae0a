/*
 * Translates the bus-selection labels to English when the stored language is "en-US", which is
 * also the default when nothing is saved. For any other language the labels keep their scene text.
 */
using UnityEngine;
using UnityEngine.UI;
using XenStudio.UI;

public class TraduzCenaBus : MonoBehaviour
{
    public Text avisoOnibusBloqueados;
    public Text escolherPintura;
    public Text paginaArtista3D;
    public Text usarVersaoLite;
    public Text usarCambioManual;
    public Text usarEmbreagem;
    public Text usarCobrador;
    public Text usarPlacas;
    public Text avisoLiteAnimacoes;
    public Text iniciarLigado;
    public Text freioEstacionamento;

    // Use this for initialization
    void Awake()
    {
        AplicaTraducao(CyveviaPrefs.GetString("idioma", "en-US"));
    }

    void AplicaTraducao(string lang)
    { //https://lingohub.com/632/language-codes
        if (lang.Equals("en-US"))
        {
            // If any Text field is unassigned, the exception is swallowed and every label after it
            // stays untranslated. The order of these lines therefore decides which labels get
            // translated.
            try { 
                avisoOnibusBloqueados.text = "DO YOU LIKE THIS? BECOME A DONOR AND PLAY WITHOUT ADS!";
                escolherPintura.text = "select skin...";
                paginaArtista3D.text = "3D\nartist's\npage";
                usarVersaoLite.text = "Lite";
                usarCambioManual.text = "Man. Gearbox";
                usarEmbreagem.text = "Clutch";
                usarCobrador.text = "Collector";
                usarPlacas.text = "Signs";
                iniciarLigado.text = "Engine on";
                freioEstacionamento.text = "Parked";
                avisoLiteAnimacoes.text = "NOTICE: enabling 'lite' will disable extra animations (windows, wipers etc).";
            }
            catch
            {
            }
        }
    }
}
