/*
 * Shows a second options screen for driving aids and input. Awake loads each stored value into a
 * toggle or into the brake slider. clicouVoltar, reached by the back button or by Escape, writes
 * every control back as 1 or 0, with the slider stored as a float, then saves and loads scene 0.
 * When MEPCONTROL.ehRodoviario is true, the automatic gearbox toggle is locked on and its key is
 * saved as 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cenaOpcoesExtras2 : MonoBehaviour {

    public Toggle tgInverterEmbreagemAceleraThrustmaster;
    public Toggle tgUseTurboAudioSource;
    public Slider sliderMultiplicadorFreio;
    public Toggle tgUsarCamera2, tgUsarFreioSimplesBT5, tgUsarNovoAutomatico, tgCarregarTilesContinuamente, tgMostrarConfigsAvancadas, tgESC, tgASR, tgTCS, tgABS, tgSteeringHelp;

	// Update is called once per frame
	public void Update () {
	    if (Input.GetKeyUp(KeyCode.Escape))
        {
            clicouVoltar();
        }
	}

    public void clicouVoltar()
    {
        if(tgInverterEmbreagemAceleraThrustmaster.isOn)
        {
            CyveviaPrefs.SetInt("inverterAceleradorEEmbreagemT", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("inverterAceleradorEEmbreagemT", 0);
        }
        
        if (tgUseTurboAudioSource.isOn) {
            CyveviaPrefs.SetInt("useTurboAudio", 1);
        }
        else {
            CyveviaPrefs.SetInt("useTurboAudio", 0);
        }

        if (tgUsarCamera2.isOn)
        {
            CyveviaPrefs.SetInt("usarCamera2", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarCamera2", 0);
        }

        if (tgUsarFreioSimplesBT5.isOn)
        {
            CyveviaPrefs.SetInt("tgUsarFreioSimplesBT5", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("tgUsarFreioSimplesBT5", 0);
        }

        // ehRodoviario is checked before the toggle, so in that mode usarVPPAutomatico is written
        // as 1 whatever the toggle shows.
        if (MEPCONTROL.ehRodoviario)
        {
            CyveviaPrefs.SetInt("usarVPPAutomatico", 1);
        }
        else if (tgUsarNovoAutomatico.isOn)
        {
            CyveviaPrefs.SetInt("usarVPPAutomatico", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarVPPAutomatico", 0);
        }

        if (tgESC.isOn)
        {
            CyveviaPrefs.SetInt("usarESC", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarESC", 0);
        }

        if (tgASR.isOn)
        {
            CyveviaPrefs.SetInt("usarASR", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarASR", 0);
        }

        if (tgTCS.isOn)
        {
            CyveviaPrefs.SetInt("usarTCS", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarTCS", 0);
        }

        if (tgABS.isOn)
        {
            CyveviaPrefs.SetInt("usarABS", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarABS", 0);
        }

        if (tgSteeringHelp.isOn)
        {
            CyveviaPrefs.SetInt("usarSteeringHelp", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarSteeringHelp", 0);
        }

        if (tgCarregarTilesContinuamente.isOn)
        {
            CyveviaPrefs.SetInt("carregarTilesContinuamente", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("carregarTilesContinuamente", 0);
        }
        if (tgMostrarConfigsAvancadas.isOn)
        {
            CyveviaPrefs.SetInt("mostrarConfigsAvancadas", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("mostrarConfigsAvancadas", 0);
        }

        // The slider value is stored as is, with no rounding, and Awake restores it with 1.0 when
        // the key is missing.
        CyveviaPrefs.SetFloat("multiplicadorFreioVolante", sliderMultiplicadorFreio.value);
        
        CyveviaPrefs.Save();
        SceneManager.LoadScene(0);
    }

    void Awake()
    {
        // Key names do not always match field names, for example tgUseTurboAudioSource uses
        // "useTurboAudio". Awake and clicouVoltar must keep using the same keys, or settings
        // silently reset to their defaults.
        tgInverterEmbreagemAceleraThrustmaster.isOn = (CyveviaPrefs.GetInt("inverterAceleradorEEmbreagemT", 0) == 1);
        tgUseTurboAudioSource.isOn = (CyveviaPrefs.GetInt("useTurboAudio", 0) == 1);
        sliderMultiplicadorFreio.value = CyveviaPrefs.GetFloat("multiplicadorFreioVolante", 1.0f);
        tgUsarFreioSimplesBT5.isOn = (CyveviaPrefs.GetInt("tgUsarFreioSimplesBT5", 0) == 1);
        // The toggle is forced on and made non-interactable in this mode, so the user cannot
        // switch it off.
        if (MEPCONTROL.ehRodoviario)
        {
            tgUsarNovoAutomatico.isOn = true;
            tgUsarNovoAutomatico.interactable = false;
        }
        else
        {
            tgUsarNovoAutomatico.isOn = (CyveviaPrefs.GetInt("usarVPPAutomatico", 1) == 1);
        }

        // These assists and continuous tile loading default to on (1) when nothing is stored,
        // while the advanced settings toggle below defaults to off.
        tgESC.isOn = (CyveviaPrefs.GetInt("usarESC", 1) == 1);
        tgASR.isOn = (CyveviaPrefs.GetInt("usarASR", 1) == 1);
        tgTCS.isOn = (CyveviaPrefs.GetInt("usarTCS", 1) == 1);
        tgABS.isOn = (CyveviaPrefs.GetInt("usarABS", 1) == 1);
        tgSteeringHelp.isOn = (CyveviaPrefs.GetInt("usarSteeringHelp", 1) == 1);
        tgCarregarTilesContinuamente.isOn = (CyveviaPrefs.GetInt("carregarTilesContinuamente", 1) == 1);
        tgMostrarConfigsAvancadas.isOn = (CyveviaPrefs.GetInt("mostrarConfigsAvancadas", 0) == 1);
        // Camera 2 always opens off, whatever was stored, so leaving this screen writes
        // usarCamera2 = 0 unless the user switches it on first.
        tgUsarCamera2.isOn = false;
    }
}
