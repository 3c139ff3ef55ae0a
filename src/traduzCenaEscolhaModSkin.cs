/*
 * Sets the two English button captions of the mod-skin scene in Awake when the saved "idioma"
 * setting is exactly "en-US".
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class traduzCenaEscolhaModSkin : MonoBehaviour {

    public Text btAtualizarLista;
    public Text btSelecionarMapa;

    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            try {

                // If btAtualizarLista is unassigned it throws here, and the empty catch then skips
                // btSelecionarMapa too.
                btAtualizarLista.text = "update\nlist";
                btSelecionarMapa.text = "select map...";

            } catch (Exception) {
            
            }
        
        }
    }
}
