/*
 * Runs a voice options screen built from float sliders. Awake loads them from CyveviaPrefs and
 * uses the def fields as defaults for keys never saved. SalvaOpcoes writes all seven back and
 * saves. It runs when leaving through clicouVoltar, also reached with Escape, which returns to the
 * scene named "op som", and again right after clicouReset restores the defaults.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cenaOpcoesVozes : MonoBehaviour 
{
	public Slider sliderSaudacoes;
	public Slider sliderDespedidas;
	public Slider sliderPassouDoPonto;
	public Slider sliderVelocidadeAlta;
	public Slider sliderVelocidadeBaixa;
    public Slider sliderReclamacoes;
	public Slider sliderFreadas;

	/// <summary>
	/// These values serve both CarregaOpcoes, for keys never saved, and clicouReset, so changing
	/// one here changes both.
	/// </summary>
	private float defSaudacoes = 20f;
	private float defDespedidas = 300f;
	private float defPassouDoPonto = 5f;
	private float defVelocidadeAlta = 25;
	private float defVelocidadeBaixa = 25;
    private float defReclamacoes = 20;
	private float defFreadas = 10;

	public void Update() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			clicouVoltar ();
		}
    }

    void Awake()
	{
		CarregaOpcoes ();
	}

	private void CarregaOpcoes() {
		// GetFloat returns the def field when the key is missing; a Slider clamps any assigned
		// value to its own minimum and maximum.
		sliderSaudacoes.value = CyveviaPrefs.GetFloat ("tmpVozesSaudacoes", defSaudacoes);
		sliderDespedidas.value = CyveviaPrefs.GetFloat ("tmpVozesDespedidas", defDespedidas);
		sliderPassouDoPonto.value = CyveviaPrefs.GetFloat ("tmpVozesPassouDoPonto", defPassouDoPonto);
		sliderVelocidadeAlta.value = CyveviaPrefs.GetFloat ("tmpVozesVelocidadeAlta", defVelocidadeAlta);
		sliderVelocidadeBaixa.value = CyveviaPrefs.GetFloat ("tmpVozesVelocidadeBaixa", defVelocidadeBaixa);
        sliderReclamacoes.value = CyveviaPrefs.GetFloat("tmpVozesReclamacoes", defReclamacoes);
        sliderFreadas.value = CyveviaPrefs.GetFloat("tmpVozesFreadas", defFreadas);
    }

	private void SalvaOpcoes() {
		CyveviaPrefs.SetFloat ("tmpVozesSaudacoes", sliderSaudacoes.value);
		CyveviaPrefs.SetFloat ("tmpVozesDespedidas", sliderDespedidas.value);
		CyveviaPrefs.SetFloat ("tmpVozesPassouDoPonto", sliderPassouDoPonto.value);
		CyveviaPrefs.SetFloat ("tmpVozesVelocidadeAlta", sliderVelocidadeAlta.value);
		CyveviaPrefs.SetFloat ("tmpVozesVelocidadeBaixa", sliderVelocidadeBaixa.value);
        CyveviaPrefs.SetFloat("tmpVozesReclamacoes", sliderReclamacoes.value);
        CyveviaPrefs.SetFloat("tmpVozesFreadas", sliderFreadas.value);
        CyveviaPrefs.Save ();
	}

	public void clicouVoltar() {
		SalvaOpcoes ();
		SceneManager.LoadScene ("op som");
	}

	/// <summary>
	/// Reset saves at once, so the defaults are stored without waiting for clicouVoltar.
	/// </summary>
	public void clicouReset() {
		sliderSaudacoes.value = defSaudacoes;
		sliderDespedidas.value = defDespedidas;
		sliderPassouDoPonto.value = defPassouDoPonto;
		sliderVelocidadeAlta.value = defVelocidadeAlta;
		sliderVelocidadeBaixa.value = defVelocidadeBaixa;
		sliderReclamacoes.value = defReclamacoes;
		sliderFreadas.value = defFreadas;
		SalvaOpcoes ();
	}
}
