/*
 * Runs the sound options screen. Awake loads each sound toggle from CyveviaPrefs, and SalvaOpcoes
 * writes them back as 1 or 0 and saves. Both exits call SalvaOpcoes first: clicouVoltar, also
 * reached with Escape, returns to scene 0, and clicouOpcoesVozes opens the scene named "op vozes",
 * whose back button returns here by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cenaOpcoesSom : MonoBehaviour 
{
	public Toggle opSomAmbiente;
	public Toggle opSomCarrosAI;
	public Toggle opSomBarulhosLataria;
	public Toggle opSomParadaSolicitada;
	public Toggle opSomValidadorCatraca;
	public Toggle opSomArDoFreio;
	public Toggle opSomPassMotorista;
    public Toggle opSomPassEntreSi;

    public GameObject[] desativarNaLite;

	public void Update() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
	}

	public void clicouVoltar() {
		SalvaOpcoes ();
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Both exits share this method, so changes made here survive the move to the voice screen.
	/// Some keys differ from the toggle names, such as somBatecao for opSomBarulhosLataria.
	/// </summary>
	private void SalvaOpcoes() {
        if (opSomAmbiente.isOn == true)
        {
            CyveviaPrefs.SetInt("somAmbiente", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somAmbiente", 0);
        }

        if (opSomCarrosAI.isOn == true) {
			CyveviaPrefs.SetInt ("somCarros", 1);
		} else {
			CyveviaPrefs.SetInt ("somCarros", 0);
		}

		if (opSomBarulhosLataria.isOn == true) {
			CyveviaPrefs.SetInt ("somBatecao", 1);
		} else {
			CyveviaPrefs.SetInt ("somBatecao", 0);
		}

        if (opSomParadaSolicitada.isOn == true)
        {
            CyveviaPrefs.SetInt("somParadaSolicitada", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somParadaSolicitada", 0);
        }

        if (opSomValidadorCatraca.isOn == true)
        {
            CyveviaPrefs.SetInt("somValidadorCatraca", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somValidadorCatraca", 0);
        }

        if (opSomArDoFreio.isOn == true)
        {
            CyveviaPrefs.SetInt("somArDoFreio", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somArDoFreio", 0);
        }

        if (opSomPassMotorista.isOn == true)
        {
            CyveviaPrefs.SetInt("somPassageirosComMotorista", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somPassageirosComMotorista", 0);
        }

        if (opSomPassEntreSi.isOn == true)
        {
            CyveviaPrefs.SetInt("somPassEntreSi", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somPassEntreSi", 0);
        }

        CyveviaPrefs.Save ();
	}

	public void clicouOpcoesVozes() {
		SalvaOpcoes ();
		SceneManager.LoadScene ("op vozes");
	}

	/// <summary>
	/// An unset key loads as on for every sound except somPassageirosComMotorista, whose default is
	/// 0.
	/// </summary>
	void Awake()
	{
        opSomAmbiente.isOn = (CyveviaPrefs.GetInt("somAmbiente", 1) == 1) ? true : false;

        opSomCarrosAI.isOn = (CyveviaPrefs.GetInt ("somCarros", 1) == 1) ? true : false;

		opSomBarulhosLataria.isOn = (CyveviaPrefs.GetInt ("somBatecao", 1) == 1) ? true : false;

        opSomParadaSolicitada.isOn = (CyveviaPrefs.GetInt("somParadaSolicitada", 1) == 1) ? true : false;

        opSomValidadorCatraca.isOn = (CyveviaPrefs.GetInt("somValidadorCatraca", 1) == 1) ? true : false;

        opSomArDoFreio.isOn = (CyveviaPrefs.GetInt("somArDoFreio", 1) == 1) ? true : false;

        opSomPassEntreSi.isOn = (CyveviaPrefs.GetInt("somPassEntreSi", 1) == 1) ? true : false;



        opSomPassMotorista.isOn = (CyveviaPrefs.GetInt("somPassageirosComMotorista", 0) == 1) ? true : false;
    }
}
