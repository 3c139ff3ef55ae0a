/*
 * Localizes the graphics-options scene and decides whether the FPS-limit label is shown. Awake
 * first applies the English captions when the saved "idioma" value is "en-US". It then hides the
 * label's GameObject unless the static CYVEVIACanvasStart.mostrarConfigsAvancadas flag is set, so
 * that flag must already hold its value when this scene wakes. The hiding step runs for every
 * language.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaOpGraficos : MonoBehaviour {

    public Text btVoltar, distanciaVisivel;
    public Text maisLeve, fastRapido, simpleSimples;
    public Text goodBom, medio, completoVsyncOn, completoVsyncOff;
    public Text	labelMaxFPS;
    public Text txtRender;
    public Text txtSombra;
    public Text txtSombraDeNoite;
    public Text txtQualidadeAgua;
    public Text txtResolucao;
    public Text usarFog;
    public Text usarAntialiasing;
    public Text particulas;
    public Text usarReflexos;
    public Text txtEfeitosPesados;
    public Text txtAmbientOcclusion;
    public Text otimizadorXFrame;
    public Text arvores3D;
    public Text chuvaMelhorPC;
    public Text distDinamica;
    public Text otimizarLuzes;
    public Text opcaoXFrameAviso;
    public Text usarGuardaChuva;
    

    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));

        // This check runs outside the try in AplicaTraducao, so labelMaxFPS must be assigned or
        // Awake throws here. Deactivating its GameObject also hides any children under it.
        if (!CYVEVIACanvasStart.mostrarConfigsAvancadas) {

            labelMaxFPS.gameObject.SetActive (false);

        }
    }
	
    void AplicaTraducao (string lang) {
        
        if (lang.Equals ("en-US")) {

            // Captions are set in the listed order. An unassigned field throws, the empty catch
            // drops the exception, and every later caption stays as authored.
            try {

                btVoltar.text = "Back";

                distanciaVisivel.text = "Visibility (in meters)";

                maisLeve.text = "Fastest";
                fastRapido.text = "Fast";
                simpleSimples.text = "Simple";
                goodBom.text = "Good";
                medio.text = "Beautiful";
                completoVsyncOn.text = "Complete (vsync on)";
                completoVsyncOff.text = "Complete (vsync off)";
                

                // The label gets its caption before Awake decides whether to hide it, so the text
                // is already in place whenever the object is shown.
                labelMaxFPS.text = "FPS limit";
                txtRender.text = "Render";
                txtSombra.text = "Day shadows";
                txtSombraDeNoite.text = "Night shadows";

                txtQualidadeAgua.text = "Water qual.";
                txtResolucao.text = "resolution";
                usarFog.text = "Fog";
                usarAntialiasing.text = "Antialiasing";
                particulas.text = "Exhaust smoke";
                usarReflexos.text = "Reflections";

                txtEfeitosPesados.text = "Green: recommended; Orange: medium; Red: heavy features!";
                txtAmbientOcclusion.text = "Amb. occlusion";
                otimizadorXFrame.text = "Dyn. resolution (XFrame)";
                arvores3D.text = "3D Trees (PC)";
                chuvaMelhorPC.text = "Better rain (PC)";
                distDinamica.text = "Dyn. visibility";
                otimizarLuzes.text = "Optimize dist. lights";
                opcaoXFrameAviso.text = "XFrame increases performance but it may blur the image.";
                usarGuardaChuva.text = "Umbrellas";
            
            } catch (Exception) {
            
            }
        
        }
    }
}
