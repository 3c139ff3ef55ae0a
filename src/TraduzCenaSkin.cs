/*
 * Applies English captions to the skin-selection scene in Awake when the saved "idioma" setting is
 * exactly "en-US".
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaSkin : MonoBehaviour {

    public Text escolherMapa;
    public Text skinsLiberadas;
    public Text btDaPasta;


    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            // Captions are assigned in a different order than declared. A missing reference
            // quietly ends the rest through the empty catch.
            try {

                escolherMapa.text = "select map...";
                btDaPasta.text = "skin from\nfolder...";
                skinsLiberadas.text = "*** UNLOCKED SKINS FOR THIS SESSION! ***";

            } catch (Exception) {
            
            }
        
        }
    }
}
