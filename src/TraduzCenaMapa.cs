/*
 * Translates the map-selection scene labels to English in Awake when the saved "idioma" setting is
 * exactly "en-US". For any other language the scene keeps its Inspector text.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaMapa : MonoBehaviour {

    // map
    public Text escolherLinha;
    public Text detalhesExtras;
    public Text skinsDoMapa;
    public Text skinsCustomizadas;
    public Text labelDetalhes;

    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }
	
    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {
        
            // An unassigned label throws on first use, and the empty catch quietly ends the
            // remaining assignments. Captions set before that point stay translated.
            try { 
                // map
                escolherLinha.text = "select route...";
                detalhesExtras.text = "Extra details";
                skinsDoMapa.text = "Load skins for this map";
                skinsCustomizadas.text = "Custom skins";
                labelDetalhes.text = "THESE ITEMS MAY USE MORE RAM MEMORY - PERFORMANCE DROP WARNING";
            } catch (Exception) {
            
            }
        
        }
    }


}
