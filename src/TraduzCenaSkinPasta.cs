/*
 * Puts English captions on the folder-skin scene in Awake when the saved "idioma" value is exactly
 * "en-US". Other languages leave the scene's own text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaSkinPasta : MonoBehaviour {

    public Text escolherMapa;
    public Text avisoTela;
    public Text skinsLiberadas;
    public Text botaoRefreshSkins, botaoSkinsEmbutidas;
    public Text txtAvisoPastaSkins;
    public Text btAjuda;
    public Text btCarregarDaGaleria;
    public Text txtAvisoTestarSkin;
	public Text txtAvisoBetaSkin;

    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            // btAjuda is set first and txtAvisoBetaSkin last. Because one try with an empty catch
            // wraps them all, an unassigned field stops every assignment after it without any log.
            try {

				btAjuda.text = "tutorial &\ndownload\n+ skins";
                escolherMapa.text = "select map...";
                avisoTela.text = "In the future skins will be placed in a folder!";
                skinsLiberadas.text = "*** UNLOCKED SKINS FOR THIS SESSION! ***";
                // The \n sequences split button captions over several lines, so keep them when
                // changing the wording so the text still fits the buttons.
                botaoRefreshSkins.text = "refresh\nlist";
                botaoSkinsEmbutidas.text = "bundled\nskins...";
                txtAvisoPastaSkins.text = "*** PUT SKINS (JPG or PNG) INSIDE THE DIRECTORY LISTED BELOW ***";

                btCarregarDaGaleria.text = "pick\nfrom\ngallery...";
                txtAvisoTestarSkin.text = "To test your skins while editing, use the\nReload skin button in the game tools!";
				txtAvisoBetaSkin.text = "BETA: skins for articulated buses don't work here! Put in the directory. The back part has t1_ before filename.";

            } catch (Exception) {
            
            }
        
        }
    }
}
