/*
 * Shows an options screen that mirrors stored preferences in dropdowns and toggles. Awake copies
 * each stored value into its control and then forces a few controls to fixed values and locks
 * them. clicouVoltar writes every control back, saves and returns to scene 0. Toggles map to 1 and
 * 0, except the sky ambient colour toggle, whose key is stored inverted. A flag set one second
 * after Start gates the collision warning, so the warning cannot appear while controls are still
 * being restored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using XenStudio;
using XenStudio.UI;
using UnityEngine.Events;

public class cenaOpcoesExtras : MonoBehaviour {


    public Dropdown dropAntiAliasing, dropPassageiros, dropAmbiente, dropEfeitos, dropCarros, dropOnibus, dropLuzNoturnaSimples;
    
    public Toggle usarCorAmbienteDoCeu, usarDetalhesExtras, usarAceleradorProgressivo, usarFreioProgressivo, suavizarAceleracao, ativarColisao, usarPreload, usarBloomGlaresFlares;

    /// <summary>
    /// Stays false until one second after Start, and AvisoColisao shows nothing while it is false.
    /// </summary>
    private bool podeMostrarMsgs;

    // Update is called once per frame
    public void Update () {
	    	if (Input.GetKeyUp(KeyCode.Escape)) {
	    		clicouVoltar();
	    	}
	}

    IEnumerator AtivaExibicaoDasMsgs()
    {
        yield return new WaitForSeconds(1);
        podeMostrarMsgs = true;
    }

    void Start()
    {        
        StartCoroutine(AtivaExibicaoDasMsgs());
    }

    public void clicouVoltar()
    {

        // The mapping is inverted: toggle on writes graficosMaisSimples = 0 and off writes 1.
        // Awake reads the key with default 1, so the toggle starts off when nothing is stored.
        if (usarCorAmbienteDoCeu.isOn)
        {
            CyveviaPrefs.SetInt("graficosMaisSimples", 0);
        }
        else
        {
            CyveviaPrefs.SetInt("graficosMaisSimples", 1);
        }

        if (usarDetalhesExtras.isOn)
        {
            CyveviaPrefs.SetInt("usarDetalhesExtras1", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarDetalhesExtras1", 0);
        }

        if (usarAceleradorProgressivo.isOn)
        {
            CyveviaPrefs.SetInt("usarAceleradorProgressivo", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarAceleradorProgressivo", 0);
        }

        if (usarFreioProgressivo.isOn)
        {
            CyveviaPrefs.SetInt("usarFreioProgressivo", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarFreioProgressivo", 0);
        }

        if (suavizarAceleracao.isOn)
        {
            CyveviaPrefs.SetInt("suavizarAceleracao", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("suavizarAceleracao", 0);
        }

        if (usarPreload.isOn)
        {
            CyveviaPrefs.SetInt("usarPreload", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarPreload", 0);
        }

        if (usarBloomGlaresFlares.isOn)
        {
            CyveviaPrefs.SetInt("usarAmpBloom", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarAmpBloom", 0);
        }

        if (ativarColisao.isOn)
        {
            CyveviaPrefs.SetInt("temColisao", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("temColisao", 0);
        }

        // Dropdowns are saved as their zero-based option index, so reordering a dropdown's options
        // changes what the stored numbers mean.
        CyveviaPrefs.SetInt("tiposPassageirosAUsar", dropPassageiros.value);
        
        CyveviaPrefs.SetInt("configAICarros", dropCarros.value);
        CyveviaPrefs.SetInt("configAIBuses", dropOnibus.value);

        CyveviaPrefs.SetInt("tipoAmbiente", dropAmbiente.value);

        CyveviaPrefs.SetInt("usarEfeitos", dropEfeitos.value);
        
        CyveviaPrefs.SetInt("tipoAntiAliasing", dropAntiAliasing.value);

        CyveviaPrefs.SetInt("modoNoiteSimples", dropLuzNoturnaSimples.value);
        
        CyveviaPrefs.Save();
        
        SceneManager.LoadScene(0);
    }

    public void AvisoColisao()
    {
        // Only the exact string "en-US", which is also the default, gets the English text, and any
        // other language value gets Portuguese. Both branches need podeMostrarMsgs and the toggle
        // to be on, so switching collision off never shows a warning.
        if((CyveviaPrefs.GetString("idioma", "en-US").Equals("en-US")) && podeMostrarMsgs && ativarColisao.isOn)
        {
            // The lambda passed after the "Disable it" label switches the toggle off again, so
            // leaving the screen then saves temColisao as 0.
            EasyMessageBox.Show("Collision is a very complex feature that will need many months of development to be stable. If you enable it, some undersired behavior may happen and this will not have any solution for a long time. It has a little impact on performance too. It is recommended playing with collisions disabled for a while.", null, null, null, false, null, "I understand, keep it", null, null, "Disable it", () => { ativarColisao.isOn = false; }, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly);
        }
        else if (podeMostrarMsgs && ativarColisao.isOn)
        {
            EasyMessageBox.Show("A colisão é um recurso muito complexo que exigirá muitos meses de desenvolvimeto para ficar estável. Se você ativá-la, pode haver um comportamento inesperado e isso não terá solução por um bom tempo. Ela tem um impacto no desempenho também. Recomendamos jogar sem colisão por enquanto.", null, null, null, false, null, "Eu entendo, mantenha isso", null, null, "Desativar isso", () => { ativarColisao.isOn = false; }, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly);
            
        }
    }

    public void AtualizaDropLuzNoturnaSimples()
    {
        // The simple night-light dropdown is usable only while the ambient dropdown is on its
        // first option, index 0.
        dropLuzNoturnaSimples.interactable = (dropAmbiente.value == 0);
    }

    
    void Awake()
    {
        // Missing keys fall back to option 1 for anti-aliasing and to option 0 for the other
        // dropdowns.
        dropAntiAliasing.value = CyveviaPrefs.GetInt("tipoAntiAliasing", 1);

        dropPassageiros.value = CyveviaPrefs.GetInt("tiposPassageirosAUsar", 0);

        dropCarros.value = CyveviaPrefs.GetInt("configAICarros", 0);
        dropOnibus.value = CyveviaPrefs.GetInt("configAIBuses", 0);

        dropAmbiente.value = CyveviaPrefs.GetInt("tipoAmbiente", 0);

        dropLuzNoturnaSimples.value = CyveviaPrefs.GetInt("modoNoiteSimples", 0);
        dropLuzNoturnaSimples.interactable = (dropAmbiente.value == 0);

        dropEfeitos.value = CyveviaPrefs.GetInt("usarEfeitos", 0);

        // A stored 0 means on for this toggle, matching the inverted write in clicouVoltar.
        usarCorAmbienteDoCeu.isOn = (CyveviaPrefs.GetInt("graficosMaisSimples", 1) == 0);
        usarDetalhesExtras.isOn = (CyveviaPrefs.GetInt("usarDetalhesExtras1", 0) == 1);
        usarAceleradorProgressivo.isOn = (CyveviaPrefs.GetInt("usarAceleradorProgressivo", 0) == 1);
        usarFreioProgressivo.isOn = (CyveviaPrefs.GetInt("usarFreioProgressivo", 0) == 1);
        suavizarAceleracao.isOn = (CyveviaPrefs.GetInt("suavizarAceleracao", 1) == 1);
        usarPreload.isOn = (CyveviaPrefs.GetInt("usarPreload", 0) == 1);
        ativarColisao.isOn = (CyveviaPrefs.GetInt("temColisao", 0) == 1);
        usarBloomGlaresFlares.isOn = (CyveviaPrefs.GetInt("usarAmpBloom", 0) == 1);

        // These overrides run after the stored values are applied, so the bloom and preload
        // toggles always open off. Leaving the screen then writes 0 for usarAmpBloom and
        // usarPreload, and the bloom control is also hidden.
        usarBloomGlaresFlares.isOn = false;
        usarBloomGlaresFlares.interactable = false;
        usarBloomGlaresFlares.gameObject.SetActive(false);
        
        //recursos nao usados ainda            
        usarPreload.isOn = false;
        usarPreload.interactable = false;


        // The ambient dropdown is pinned to option 0 and locked, so leaving the screen saves
        // tipoAmbiente as 0.
        dropAmbiente.value = 0;
        dropAmbiente.interactable = false;

        dropAntiAliasing.interactable = false;
    }
    
}
