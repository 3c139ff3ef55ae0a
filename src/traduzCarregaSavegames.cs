/*
 * Sets English captions on the savegame-loading screen in Awake when the saved "idioma" setting is
 * exactly "en-US". Any other value keeps the scene text.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class traduzCarregaSavegames : MonoBehaviour {

    public Text btVoltar;
    public Text detalhes;
    public Text detalhes1;

    // Use this for initialization
    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }
	
    void AplicaTraducao (string lang) {
        
        if (lang.Equals ("en-US")) {
        
            // A missing reference among the three fields stops the later assignments through the
            // empty catch.
            try { 

                btVoltar.text = "Back";
                detalhes.text = "Select the desired savegame to load...";
                detalhes1.text = "this feature is under development, it may not work all the time";
            
            } catch (Exception) {
            
            }
        
        }
    }
}
