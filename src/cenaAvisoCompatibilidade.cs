using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Compatibility notice shown before the first new game. Going on stops it from showing again.
/// </summary>
public class cenaAvisoCompatibilidade : MonoBehaviour {

	public void clicouContinuar() {
		CyveviaPrefs.SetInt ("mostrarAvisoDeCompatibilidade", 0);
		CyveviaPrefs.Save ();
		SceneManager.LoadScene ("LOAD1_cenaEscolhaOnibus");
	}

	public void clicouVoltar() {
		SceneManager.LoadScene (0);
	}

	// Escape is the Android back button.
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
	}
}
