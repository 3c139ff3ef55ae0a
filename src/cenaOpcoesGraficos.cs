/*
 * Drives the graphics options screen. Awake copies stored preferences into the UI widgets, the
 * player edits them, and clicouVoltar writes every widget back to CyveviaPrefs, saves and loads
 * scene index 0. Awake then forces four toggles off and locks them, so from this screen their keys
 * are saved as 0 unless other code turns them on. The warning dialogs for ambient occlusion and
 * the XFrame optimizer depend on podeMostrarMsgs, which a coroutine started in Start sets one
 * second later, so the values applied while loading raise no dialog. Pressing Escape in Update
 * leaves through the same save path.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class cenaOpcoesGraficos : MonoBehaviour 
{
	/// <summary>
	/// False until one second after Start; both Aviso methods do nothing while it is false.
	/// </summary>
	private bool podeMostrarMsgs;
	/// <summary>
	/// Free text: clicouVoltar parses it and falls back to 30 when it is not an integer.
	/// </summary>
	public InputField maxFPS;

	public Toggle checaSombras;
	public Toggle checaSombrasNoite;
	public Dropdown resolucao;
	public Dropdown agua;
	public Toggle usarFog;
	public Toggle usarAntialiasing;
    public Toggle usarParticulas;
    public Toggle usarReflexos;
	public Toggle usarAmbientOcclusion;
	public Toggle otimizadorXFrame;
	public Toggle arvores3D;

	public Toggle tgChuvaMelhorPC;

	public Toggle tgDistDinamica;
	public Toggle tgOtimizarLuzesDistantes;
	public Toggle tgGuardaChuva;
	public Slider sliderDistancia;
	public Text txtDistancia;

	public void Update() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
    }

    /// <summary>
    /// Puts the widgets back to default values without saving; they reach CyveviaPrefs only when
    /// clicouVoltar runs. tgChuvaMelhorPC is left unchanged, and XFrame is switched on here
    /// although an unset key loads it as off.
    /// </summary>
    public void ResetaOpcoes() {
		arvores3D.isOn = false;
		sliderDistancia.value = 150;
		maxFPS.text = "30";
		checaSombras.isOn = false;
		checaSombrasNoite.isOn = false;
		resolucao.value = 0;
		agua.value = 1;
		usarFog.isOn = false;
		usarAntialiasing.isOn = true;
        usarParticulas.isOn = false;
        usarReflexos.isOn = false;
        usarAmbientOcclusion.isOn = false;
		otimizadorXFrame.isOn = true;
		tgDistDinamica.isOn = false;
		tgOtimizarLuzesDistantes.isOn = true;
		tgGuardaChuva.isOn = false;
	}

	/// <summary>
	/// Refreshes the distance label, so a slider value of 150 shows "150m"; any exception, such as
	/// an unassigned label, is swallowed.
	/// </summary>
	public void AtualizaDadosSliders() {
		try {
			txtDistancia.text = sliderDistancia.value.ToString() + "m";
		} catch {}
	}

	/// <summary>
	/// Reached from the back button or from Escape. Each option is written as 1 or 0 under its own
	/// key, and then Save runs before scene 0 is loaded.
	/// </summary>
	public void clicouVoltar() {

		Debug.Log ("Fucao voltar da tela Op Graficos");

		CyveviaPrefs.SetInt ("distanciaVisivel", (int) sliderDistancia.value);
		int valorMaxFPS;
		// Any parsed integer is kept as typed, including zero or a negative number; text such as
		// "abc" or an empty field stores 30.
		if (!int.TryParse (maxFPS.text, out valorMaxFPS)) {
			valorMaxFPS = 30;
		}
		CyveviaPrefs.SetInt ("maxFPS", valorMaxFPS);
		// The dropdown index is stored, not a width or height.
		CyveviaPrefs.SetInt ("resolucao", resolucao.value);

		// Clamped to the two options Awake builds, so an index of 2 or more is stored as 1.
		int valorAgua = agua.value;
		if (valorAgua > 1) {
			valorAgua = 1;			
		}

		CyveviaPrefs.SetInt ("agua", valorAgua);
		// tipoRender is always written as 0 from this screen.
		CyveviaPrefs.SetInt ("tipoRender", 0);

		if (checaSombras.isOn == true) {
			CyveviaPrefs.SetInt ("usarSombras", 1);
		} else {
			CyveviaPrefs.SetInt ("usarSombras", 0);
		}
		if (checaSombrasNoite.isOn == true) {
			CyveviaPrefs.SetInt ("usarSombrasDeNoite", 1);
		} else {
			CyveviaPrefs.SetInt ("usarSombrasDeNoite", 0);
		}
		if (usarAntialiasing.isOn == true) {
			CyveviaPrefs.SetInt ("usarAntialiasing", 1);
		} else {
			CyveviaPrefs.SetInt ("usarAntialiasing", 0);
		}
		if (usarFog.isOn == true) {
			CyveviaPrefs.SetInt ("usarFog", 1);
		} else {
			CyveviaPrefs.SetInt ("usarFog", 0);
		}
		if (usarParticulas.isOn == true) {
			CyveviaPrefs.SetInt ("particulasJogador", 1);
		} else {
			CyveviaPrefs.SetInt ("particulasJogador", 0);
		}
		if (usarReflexos.isOn == true) {
			CyveviaPrefs.SetInt ("usarReflexos", 1);
		} else {
			CyveviaPrefs.SetInt ("usarReflexos", 0);
		}
		if (usarAmbientOcclusion.isOn == true) {
			CyveviaPrefs.SetInt ("usarAO", 1);
		} else {
			CyveviaPrefs.SetInt ("usarAO", 0);
		}
		if (otimizadorXFrame.isOn == true) {
			CyveviaPrefs.SetInt ("usarXFrameAccelerator", 1);
		} else {
			CyveviaPrefs.SetInt ("usarXFrameAccelerator", 0);
		}

		if (arvores3D.isOn == true) {
			CyveviaPrefs.SetInt ("arvores3D", 1);
		} else {
			CyveviaPrefs.SetInt ("arvores3D", 0);
		}

		// tgChuvaMelhorPC is stored under usarVidrosMolhadosUltra; Awake keeps it off and locked.
		if (tgChuvaMelhorPC.isOn == true) {
			CyveviaPrefs.SetInt ("usarVidrosMolhadosUltra", 1);
		} else {
			CyveviaPrefs.SetInt ("usarVidrosMolhadosUltra", 0);
		}
		if (tgDistDinamica.isOn == true) {
			CyveviaPrefs.SetInt ("usarDistanciaDinamica", 1);
		} else {
			CyveviaPrefs.SetInt ("usarDistanciaDinamica", 0);
		}
		if (tgOtimizarLuzesDistantes.isOn == true) {
			CyveviaPrefs.SetInt ("otimizarLuzesDistantes", 1);
		} else {
			CyveviaPrefs.SetInt ("otimizarLuzesDistantes", 0);
		}
		if (tgGuardaChuva.isOn == true) {
			CyveviaPrefs.SetInt ("usarGuardaChuva", 1);
		} else {
			CyveviaPrefs.SetInt ("usarGuardaChuva", 0);
		}

		CyveviaPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Applies the quality level index at once; it is not written to CyveviaPrefs.
	/// </summary>
	public void AlterarQualidade(int valor) {
		QualitySettings.SetQualityLevel (valor);
	}

	/// <summary>
	/// Runs once. WaitForSeconds(1) follows Time.timeScale, and after it the warning dialogs are
	/// enabled.
	/// </summary>
	System.Collections.IEnumerator AtivaExibicaoDasMsgs () {
		yield return new WaitForSeconds(1);
		podeMostrarMsgs = true;
	}

	void Start()
	{
		StartCoroutine (AtivaExibicaoDasMsgs());
	}

	/// <summary>
	/// Runs before Start, so every widget holds its stored value before the dialog gate can open.
	/// The second argument of each GetInt is the value used when the key has never been saved.
	/// </summary>
	void Awake()
	{
		maxFPS.text = CyveviaPrefs.GetInt ("maxFPS", 30).ToString ();
		sliderDistancia.value = CyveviaPrefs.GetInt ("distanciaVisivel", 150);
		checaSombras.isOn = (CyveviaPrefs.GetInt ("usarSombras", 0) == 1) ? true : false;
		checaSombrasNoite.isOn = (CyveviaPrefs.GetInt ("usarSombrasDeNoite", 0) == 1) ? true : false;
		resolucao.value = CyveviaPrefs.GetInt ("resolucao", 0);
		usarFog.isOn = (CyveviaPrefs.GetInt ("usarFog", 0) == 1) ? true : false;
		usarAntialiasing.isOn = (CyveviaPrefs.GetInt ("usarAntialiasing", 1) == 1) ? true : false;
        usarParticulas.isOn = (CyveviaPrefs.GetInt("particulasJogador", 0) == 1) ? true : false;
        usarReflexos.isOn = (CyveviaPrefs.GetInt("usarReflexos", 0) == 1) ? true : false;
        usarAmbientOcclusion.isOn = (CyveviaPrefs.GetInt("usarAO", 0) == 1) ? true : false;
		arvores3D.isOn = (CyveviaPrefs.GetInt ("arvores3D", 0) == 1) ? true : false;
		tgOtimizarLuzesDistantes.isOn = (CyveviaPrefs.GetInt ("otimizarLuzesDistantes", 1) == 1) ? true : false;
		tgDistDinamica.isOn = (CyveviaPrefs.GetInt ("usarDistanciaDinamica", 0) == 1) ? true : false;
		tgGuardaChuva.isOn = (CyveviaPrefs.GetInt ("usarGuardaChuva", 0) == 1) ? true : false;
		otimizadorXFrame.isOn = (CyveviaPrefs.GetInt ("usarXFrameAccelerator", 0) == 1) ? true : false;
		

		// Overrides the values just loaded: these four options are forced off and made
		// non-interactable, whatever was stored.
		usarAmbientOcclusion.isOn = false;
		usarAmbientOcclusion.interactable = false;
		checaSombrasNoite.isOn = false;
		checaSombrasNoite.interactable = false;
		usarFog.isOn = false;
		usarFog.interactable = false;
		tgChuvaMelhorPC.isOn = false;
		tgChuvaMelhorPC.interactable = false;

		// The input is only hidden and still holds the loaded value, so clicouVoltar saves that
		// value back unchanged.
		if (CYVEVIACanvasStart.mostrarConfigsAvancadas == false) {
			maxFPS.gameObject.SetActive (false);
		}

		// Replaces the dropdown's options with exactly two, indices 0 and 1, so a stored value
		// above 1 is clamped before use.
		List<string> opAgua = new List<string>();
		opAgua.Add("0");
		opAgua.Add("1");
		agua.ClearOptions ();
		agua.AddOptions (opAgua);
		int valorAgua = CyveviaPrefs.GetInt ("agua", 1);
		if (valorAgua > 1) {
			valorAgua = 1;			
		}
		agua.value = valorAgua;
	}

	/// <summary>
	/// Shows the warning only when the toggle is on and the gate has opened. The delegate next to
	/// the "Disable it" label turns the toggle off, and if this method runs again with the toggle
	/// off it shows nothing.
	/// </summary>
	public void AvisoAmbientOcclusion() {
		if (podeMostrarMsgs == true && usarAmbientOcclusion.isOn == true) {
			// An unset language defaults to en-US and gets the English text; any other stored
			// value gets the Portuguese text.
			if (CyveviaPrefs.GetString ("idioma", "en-US").Equals ("en-US")) {
				EasyMessageBox.Show ("Ambient occlusion is designed for high-end graphics card. " +
					"This feature is experimental, it may decrease FPS rate.",
					null, null, null, false, null,
					"I understand, keep it", null, null, "Disable it", delegate {
						usarAmbientOcclusion.isOn = false;
					},
					null, null, null, null, null, false, null, null, null,
					XenStudio.UI.Buttons.Button1, XenStudio.UI.InAnimationTypes.Popup, null, null,
					XenStudio.UI.OutAnimationTypes.None, null, XenStudio.UI.MessageLayout.Horizontal,
					XenStudio.UI.MultipleCallBehaviours.ShowNewInstance, XenStudio.UI.DragTypes.TitleOnly, 0);
			} else {
				EasyMessageBox.Show ("A oclusão do ambiente é projetada para placas de vídeo high-end. " +
					"Este recurso é experimental, ele pode reduzir a taxa de FPS.",
					null, null, null, false, null,
                    "Eu entendo, mantenha isso", null, null, "Desativar isso", delegate {
    					usarAmbientOcclusion.isOn = false;
    				},
					null, null, null, null, null, false, null, null, null,
					XenStudio.UI.Buttons.Button1, XenStudio.UI.InAnimationTypes.Popup, null, null,
					XenStudio.UI.OutAnimationTypes.None, null, XenStudio.UI.MessageLayout.Horizontal,
					XenStudio.UI.MultipleCallBehaviours.ShowNewInstance, XenStudio.UI.DragTypes.TitleOnly, 0);
			}
		}
	}

	/// <summary>
	/// Uses the same gate and language choice as AvisoAmbientOcclusion, here for the XFrame
	/// optimizer toggle.
	/// </summary>
	public void AvisoOtimizadorXFrame() {
		if (podeMostrarMsgs == true && otimizadorXFrame.isOn == true) {
			if (CyveviaPrefs.GetString ("idioma", "en-US").Equals ("en-US")) {
				EasyMessageBox.Show ("XFrame Optimizer will reduce resolution automatically depending on the performance, trying to gain more FPS. Clicking on buttons inside " +
					"the bus does not work when it is enabled, and it may degrade the image quality. ",
					null, null, null, false, null,
					"I understand, keep it", null, null, "Disable it", delegate {
						otimizadorXFrame.isOn = false;
					},
					null, null, null, null, null, false, null, null, null,
					XenStudio.UI.Buttons.Button1, XenStudio.UI.InAnimationTypes.Popup, null, null,
					XenStudio.UI.OutAnimationTypes.None, null, XenStudio.UI.MessageLayout.Horizontal,
					XenStudio.UI.MultipleCallBehaviours.ShowNewInstance, XenStudio.UI.DragTypes.TitleOnly, 0);
			} else {
				EasyMessageBox.Show (	"O Otimizador XFrame reduzirá a resolução automaticamente dependendo do desempenho, tentando ganhar mais FPS. Clicar nos botões dentro " +
					"do ônibus não funciona quando ele está ativado, e ele pode degradar a qualidade da imagem.",
					null, null, null, false, null,
					"Eu entendo, mantenha isso", null, null, "Desativar isso", delegate {
						otimizadorXFrame.isOn = false;
					},
					null, null, null, null, null, false, null, null, null,
					XenStudio.UI.Buttons.Button1, XenStudio.UI.InAnimationTypes.Popup, null, null,
					XenStudio.UI.OutAnimationTypes.None, null, XenStudio.UI.MessageLayout.Horizontal,
					XenStudio.UI.MultipleCallBehaviours.ShowNewInstance, XenStudio.UI.DragTypes.TitleOnly, 0);
			}
		}
	}
}
