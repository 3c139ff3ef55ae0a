/*
 * Drives the game options screen. Awake fills the traffic sliders and toggles from CyveviaPrefs,
 * and AtualizaDadosSliders mirrors the slider values into labels. clicouVoltar, which Escape also
 * calls, writes everything back, saves and loads scene 0. ResetaOpcoes only changes the widgets,
 * so its defaults are stored only after leaving through clicouVoltar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cenaOpcoesJogo : MonoBehaviour 
{
	public Slider sliderCarros;
	public Slider sliderPedestres;
	public Slider sliderPassageiros;
	public Slider sliderOnibus;
	public Slider sliderCarrosEst;
	public Toggle retrovisorEsq;
	public Toggle retrovisorDir;
	public Toggle retrovisorMeio;
	public Toggle onibusEstacionados;
	public Toggle girarCameraComVolante;
	public Toggle otimizarEspelhos;
	public Toggle travaDasPortas;
	public Toggle cabecaMove;
	public Toggle trensNoCenario;
	public Toggle espelhosMaisQualidade;
	public Toggle usarPontosDireita;
	public Toggle usarPessoasParadasCenario;
	public Text txtMaxCarros;
	public Text txtMaxPedestres;
	public Text txtMaxPassageiros;
	public Text txtMaxOnibus;
	public Text txtMaxCarrosEstacionados;

	public void Update() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
	}

	/// <summary>
	/// Copies slider values into their labels; the passenger and parked-car values get a percent
	/// sign, so 25 shows "25%". Exceptions are swallowed, so one missing label also skips the
	/// labels after it.
	/// </summary>
	public void AtualizaDadosSliders() {
		try {
			txtMaxCarros.text = sliderCarros.value.ToString();
			txtMaxPedestres.text = sliderPedestres.value.ToString();
			txtMaxPassageiros.text = sliderPassageiros.value.ToString() + "%";
			txtMaxOnibus.text = sliderOnibus.value.ToString();
			txtMaxCarrosEstacionados.text = sliderCarrosEst.value.ToString() + "%";
		} catch {}
	}

    /// <summary>
    /// Leaves girarCameraComVolante, trensNoCenario and usarPontosDireita as they are; nothing is
    /// saved here.
    /// </summary>
    public void ResetaOpcoes() {
		sliderCarros.value = 10;
		sliderPedestres.value = 10;
		sliderOnibus.value = 3;
		sliderPassageiros.value = 25;
		sliderCarrosEst.value = 70;
		retrovisorEsq.isOn = false;
		retrovisorDir.isOn = false;
		retrovisorMeio.isOn = false;
		onibusEstacionados.isOn = false;
		otimizarEspelhos.isOn = false;
		travaDasPortas.isOn = true;
		cabecaMove.isOn = true;
		espelhosMaisQualidade.isOn = false;
		usarPessoasParadasCenario.isOn = false;
	}

	/// <summary>
	/// Slider values are cast to int, which truncates toward zero, so a value of 12.7 would be
	/// stored as 12.
	/// </summary>
	public void clicouVoltar() {
		CyveviaPrefs.SetInt ("maxCars", (int) sliderCarros.value);
		CyveviaPrefs.SetInt ("maxPeds", (int) sliderPedestres.value);
		CyveviaPrefs.SetInt ("maxBuses", (int) sliderOnibus.value);
		CyveviaPrefs.SetInt ("porcentagemPassageiros", (int) sliderPassageiros.value);
		CyveviaPrefs.SetInt ("porcentagemCarrosEstacionados", (int) sliderCarrosEst.value);

		if (retrovisorEsq.isOn == true) {
			CyveviaPrefs.SetInt ("retrovisorEsq", 1);
		} else {
			CyveviaPrefs.SetInt ("retrovisorEsq", 0);
		}
		if (retrovisorDir.isOn == true) {
			CyveviaPrefs.SetInt ("retrovisorDir", 1);
		} else {
			CyveviaPrefs.SetInt ("retrovisorDir", 0);
		}
		if (retrovisorMeio.isOn == true) {
			CyveviaPrefs.SetInt ("retrovisorMeio", 1);
		} else {
			CyveviaPrefs.SetInt ("retrovisorMeio", 0);
		}
		if (onibusEstacionados.isOn == true) {
			CyveviaPrefs.SetInt ("onibusEstacionados", 1);
		} else {
			CyveviaPrefs.SetInt ("onibusEstacionados", 0);
		}
		if (girarCameraComVolante.isOn == true) {
			CyveviaPrefs.SetInt ("girarCameraComVolante", 1);
		} else {
			CyveviaPrefs.SetInt ("girarCameraComVolante", 0);
		}
		if (otimizarEspelhos.isOn == true) {
			CyveviaPrefs.SetInt ("otimizarEspelhos", 1);
		} else {
			CyveviaPrefs.SetInt ("otimizarEspelhos", 0);
		}
		if (travaDasPortas.isOn == true) {
			CyveviaPrefs.SetInt ("travaDasPortas", 1);
		} else {
			CyveviaPrefs.SetInt ("travaDasPortas", 0);
		}
		if (cabecaMove.isOn == true) {
			CyveviaPrefs.SetInt ("cabecaMove", 1);
		} else {
			CyveviaPrefs.SetInt ("cabecaMove", 0);
		}
		// The train toggle is stored under usarTrensDoMapa, the key Awake reads back for it.
		if (trensNoCenario.isOn == true) {
			CyveviaPrefs.SetInt ("usarTrensDoMapa", 1);
		} else {
			CyveviaPrefs.SetInt ("usarTrensDoMapa", 0);
		}
		if (espelhosMaisQualidade.isOn == true) {
			CyveviaPrefs.SetInt ("espelhosMaisQualidade", 1);
		} else {
			CyveviaPrefs.SetInt ("espelhosMaisQualidade", 0);
		}
		if (usarPontosDireita.isOn == true) {
			CyveviaPrefs.SetInt ("usarPontosDireita", 1);
		} else {
			CyveviaPrefs.SetInt ("usarPontosDireita", 0);
		}
		if (usarPessoasParadasCenario.isOn == true) {
			CyveviaPrefs.SetInt ("usarPessoasParadasCenario", 1);
		} else {
			CyveviaPrefs.SetInt ("usarPessoasParadasCenario", 0);
		}

		CyveviaPrefs.Save ();
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Defaults of 1 turn otimizarEspelhos, travaDasPortas and cabecaMove on for an unset key;
	/// every other toggle starts off.
	/// </summary>
	void Awake()
	{
		sliderCarros.value = CyveviaPrefs.GetInt ("maxCars", 10);
		sliderPedestres.value = CyveviaPrefs.GetInt ("maxPeds", 10);
		sliderOnibus.value = CyveviaPrefs.GetInt ("maxBuses", 3);
		sliderPassageiros.value = CyveviaPrefs.GetInt ("porcentagemPassageiros", 25);
		// An unset parked-car percentage loads as 90, not the 70 that ResetaOpcoes uses.
		sliderCarrosEst.value = CyveviaPrefs.GetInt ("porcentagemCarrosEstacionados", 90);
		retrovisorEsq.isOn = (CyveviaPrefs.GetInt ("retrovisorEsq", 0) == 1) ? true : false;
		retrovisorDir.isOn = (CyveviaPrefs.GetInt ("retrovisorDir", 0) == 1) ? true : false;
		retrovisorMeio.isOn = (CyveviaPrefs.GetInt ("retrovisorMeio", 0) == 1) ? true : false;
		onibusEstacionados.isOn = (CyveviaPrefs.GetInt ("onibusEstacionados", 0) == 1) ? true : false;
		girarCameraComVolante.isOn = (CyveviaPrefs.GetInt ("girarCameraComVolante", 0) == 1) ? true : false;
		otimizarEspelhos.isOn = (CyveviaPrefs.GetInt ("otimizarEspelhos", 1) == 1) ? true : false;
		travaDasPortas.isOn = (CyveviaPrefs.GetInt ("travaDasPortas", 1) == 1) ? true : false;
		cabecaMove.isOn = (CyveviaPrefs.GetInt ("cabecaMove", 1) == 1) ? true : false;
		espelhosMaisQualidade.isOn = (CyveviaPrefs.GetInt ("espelhosMaisQualidade", 0) == 1) ? true : false;
		usarPontosDireita.isOn = (CyveviaPrefs.GetInt ("usarPontosDireita", 0) == 1) ? true : false;
		usarPessoasParadasCenario.isOn = (CyveviaPrefs.GetInt ("usarPessoasParadasCenario", 0) == 1) ? true : false;
		trensNoCenario.isOn = (CyveviaPrefs.GetInt ("usarTrensDoMapa", 0) == 1) ? true : false;
	}
}
