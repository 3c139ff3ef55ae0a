/*
 * Applies English captions to the mod-selection scene in Awake when the saved "idioma" value is
 * exactly "en-US". Other languages keep the scene's own text.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class traduzCenaEscolhaMod : MonoBehaviour {

    public Text btAtualizarLista;
    public Text btSelecionarSkin;
    public Text aviso;
    public Text camManual;
    public Text embreagem;
    public Text btAjuda;
    public Text baixarMods;

    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            try {

                // Button captions use \n to break over lines. The empty catch below means a
                // missing reference drops every caption after it without notice.
                btAtualizarLista.text = "update\nlist";
                btSelecionarSkin.text = "select skin...";
                aviso.text = "THIS IS AN EXPERIMENTAL FEATURE, IT IS NOT COMPLETE!\nLEARN MORE AT MODHUB.EXAMPLE";
                btAjuda.text = "help and\ntutorials\nhere!";

                camManual.text = "Man. Gearbox";
                embreagem.text = "Use Clutch";
                baixarMods.text = "get\nsome\nmods!";

            } catch (Exception) {

            }

        }
    }
}
