/*
 * Drives the entry menu of a bus simulator: it loads and saves weather and time toggles, applies
 * quality presets, and sends the player to game, option, save and mod scenes. Awake sets up the
 * canvas: it counts runs, detects a first run by creating a marker file, reads the language and
 * restores saved toggles and button visibility. Start then bumps a lifetime counter, sets the
 * continue button, builds the supporter label, starts a ban check and sets up ads. Every route
 * into play calls SalvaEstadoBotoesEntrada and then SalvaConfig before loading a scene, so that
 * frame rate, physics step and prefs are stored first. Presets write many keys straight into
 * CyveviaPrefs, and several build on another preset by calling it first and then overriding keys.
 */
using System;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

using XenStudio.UI;

/// <summary>
/// Meant as one live instance per entry scene; the static instance field points at it between Awake
/// and OnDestroy.
/// </summary>
public class CYVEVIACanvasStart : MonoBehaviour {

	/// <summary>
	/// When true, Awake shows the small start button next to the mods button; when false, only the
	/// large start button is shown.
	/// </summary>
	public bool liberarMods = true;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code sees null while no entry canvas exists.
	/// </summary>
	public static CYVEVIACanvasStart instance;

	public GameObject grupoBotoesUIEntrada;
	public Image imgFundoEntrada;
	/// <summary>
	/// Holds whether the options button group is open; MostraEscondeBotoes flips it and writes the
	/// new value to prefs.
	/// </summary>
	private bool mostrarBotoesOpcoesEntrada;

	// Toggles General options
	public static bool mostrarConfigsAvancadas = false;
	public Toggle tgSystemInfo;
	/// <summary>
	/// Lifetime count of entry-menu visits, read from prefs and incremented in Start;
	/// ResetaPreferencias writes it back after wiping prefs so the count survives.
	/// </summary>
	public static int qtdeRodadasSalva = 0;
	/// <summary>
	/// Static, so it keeps its value across scene loads and counts every Awake in the process; the
	/// first Awake makes it 1, which Start uses to skip SaveNow.
	/// </summary>
	public static long qtdeRuns = 0;
	public Toggle jogarANoite;
	public Toggle jogarComChuva;
	public Toggle jogarTempoLocal;
	/// <summary>
	/// Set in Awake and true only when the stored "idioma" is exactly "en-US"; every other value
	/// selects the Portuguese dialog texts.
	/// </summary>
	public static bool ehEng = true;
	public static bool mostrarSystemInfo = false;
	/// <summary>
	/// Static session flag, so the supporter password message appears at most once per process even
	/// if the check that calls it keeps repeating.
	/// </summary>
	public static bool jaMostrouMsgRestauracao = false;

	public Text txtColaborador;

	public GameObject btMotoG1;
	public GameObject btMotoG1Leve;

	public GameObject btBaixo;
	public GameObject btMedio;
	public GameObject btAlto;
	public GameObject btUltra;
	public GameObject btContinuarJogo;
	/// <summary>
	/// The Button on the continue-game object; Start turns off its interactable flag when there is
	/// no saved entry point or a savegame was just loaded.
	/// </summary>
	public Button btContinuarJogoBotao;
	public GameObject btJogarComMods;
	public GameObject btIniciarJogoPequeno;
	public GameObject btIniciarJogoGrande;

	/// <summary>
	/// The two colors tint the entry background: MostraEscondeBotoes uses the normal color when the
	/// options group is closed and the menu-open color when it is open.
	/// </summary>
	public Color corImgFundoNormal = Color.white;
	public Color corImgFundoMenuAberto = Color.white;

	/// <summary>
	/// Error panel that the catch blocks of the start, continue and load-savegame handlers turn on.
	/// </summary>
	public GameObject telaAzul;

	/// <summary>
	/// Shows the error panel; called only from catch blocks so a failing scene change gives visible
	/// feedback.
	/// </summary>
	public void AtivaBSODOBB(){
		telaAzul.SetActive(true);
	}

	/// <summary>
	/// Keeps local time and night mutually exclusive: turning on local time clears night, and
	/// ToggleTempoAlterouNoite does the reverse.
	/// </summary>
	public void ToggleTempoAlterouHorarioLocal(){
		if (jogarTempoLocal.isOn) jogarANoite.isOn = false;
	}

	/// <summary>
	/// Writes the toggle state into MEPCONTROL.mostrarSystemInfo; Start copies that value back into
	/// the toggle on every visit.
	/// </summary>
	public void ToggleMostrarSystemInfo(){
		MEPCONTROL.mostrarSystemInfo = tgSystemInfo.isOn;
	}

	/// <summary>
	/// Mirror of ToggleTempoAlterouHorarioLocal: turning on night clears the local-time toggle.
	/// </summary>
	public void ToggleTempoAlterouNoite(){
		if (jogarANoite.isOn) jogarTempoLocal.isOn = false;
	}

	/// <summary>
	/// Asks for confirmation in the current language; the callback passed with the confirm label is
	/// the only path to ResetaPreferencias from this button.
	/// </summary>
	public void ClicouResetaPreferencias(){
		if (ehEng){
			EasyMessageBox.Show("Are you sure that you want to reset all Proton Bus settings?\n\nThis includes game specific settings and controls.\n\nYou will need to login again too.", null,null, null,false,null, "Cancel",null,null, "Confirm, reset settings",()=>{
				ResetaPreferencias();
			});
		}else{
			EasyMessageBox.Show("Tem certeza que quer resetar todas as configurações do jogo?\n\nIsso inclui as configurações específicas do jogo e os controles.\n\nVocê precisará fazer login novamente, também.", null,null, null,false,null, "Cancelar",null,null, "Confirmar, resetar configurações",()=>{
				ResetaPreferencias();
			});
		}

	}

	/// <summary>
	/// Wipes both CyveviaPrefs and PlayerPrefs, keeps only the round counter, applies the first-run
	/// preset and reloads the entry scene.
	/// </summary>
	public void ResetaPreferencias(){

		Debug.LogError("Configuracoes resetadas pelo usuario");

		// Both stores are cleared, so the login data and the supporter-message flag kept in
		// PlayerPrefs are lost too.
		CyveviaPrefs.DeleteAll();
		PlayerPrefs.DeleteAll();

		// Restauro apenas a qtde de rodadas
		CyveviaPrefs.SetInt("qtdeRodadasSalva",qtdeRodadasSalva);
		// Without this the wiped prefs would fall back to each reader's defaults; the first-run
		// preset refills them with the OpcoesMotoG1 values.
		ConfiguraPelaPrimeiraVez ();

		// Build index 0 reloads the first scene, so Awake and Start run again and read the fresh
		// prefs.
		int entryScenePlusPreload = 0;
		SceneManager.LoadScene(entryScenePlusPreload);

	}
		
	/// <summary>
	/// Opens the page for the current edition: the highway one when MEPCONTROL.ehRodoviario is
	/// true, otherwise the urban one. clicouYouTube and clicouDownloadPC choose the same way.
	/// </summary>
	public void clicouFace(){
		if (MEPCONTROL.ehRodoviario){
			Application.OpenURL(ProtonConstantes.faceRodoviario);
		}else{
			Application.OpenURL(ProtonConstantes.faceUrbano);
		}
	}

	public void clicouYouTube(){
		if (MEPCONTROL.ehRodoviario){
			Application.OpenURL(ProtonConstantes.youtubeRodoviario);
		}else{
			Application.OpenURL(ProtonConstantes.youtubeUrbano);
		}
	}

	/// <summary>
	/// Same save order as IniciarJogo, then goes straight to the mod bus-selection scene without
	/// the compatibility warning.
	/// </summary>
	public void botaoIniciarJogoMods(){
		// Salvo o estado dos botoes na entrada (se mostrar ou nao)
		SalvaEstadoBotoesEntrada();

		// Me certifico de ter salvo tudo
		SalvaConfig();
	
		// Vou pra onde sempre vou
		SceneManager.LoadScene ("LOAD1_cenaEscolhaOnibusMod");

	}

	public void botaoMods(){
		SceneManager.LoadScene ("cenaMods");
	}

	public void botaoExtras(){
		SceneManager.LoadScene ("op extras");
	}

	public void botaoExtras2(){
		SceneManager.LoadScene ("op extras 2");
	}

	public void botaoAjudaTeclado(){
		Application.OpenURL ("http://blog.simulador.example/2017/05/atalhos-de-teclado.html");
	}

	public void botaoPatrocinar(){
		ProtonConstantes.clicouBotaoColaborar(false);
	}

	/// <summary>
	/// Copies the weather and time prefs into the toggles; any exception leaves the toggles as they
	/// are, because the catch is empty.
	/// </summary>
	public void CarregaConfig(){
		
		try{
		jogarANoite.isOn = CyveviaPrefs.GetInt ("jogarANoite", 0) == 1;
		jogarTempoLocal.isOn = CyveviaPrefs.GetInt ("jogarTempoLocal", 0) == 1;
		jogarComChuva.isOn = CyveviaPrefs.GetInt ("tahChovendo", 0) == 1;

		// May be both true on first runs
		if (jogarANoite.isOn) jogarTempoLocal.isOn = false;
		// If both were stored as on, the line above has already cleared local time, so night wins
		// and this line does nothing.
		if (jogarTempoLocal.isOn) jogarANoite.isOn = false;

		// Oculta toggle do horario de acordo com o tipo de ambiente do mapa
		if (CyveviaPrefs.GetInt ("tipoAmbiente", 0)==0){
			// A tipoAmbiente of 0 hides the local-time toggle and also forces it off, so
			// SalvaConfig will later store jogarTempoLocal as 0.
			jogarTempoLocal.isOn = false;
			jogarTempoLocal.gameObject.SetActive(false);
		}

		}catch{

		}

	}

	public void clicouSobre(){
		SceneManager.LoadScene ("cenaAgradecimentos");
	}

	/// <summary>
	/// Stores the toggles as 0 or 1, applies the frame-rate cap and physics step, then saves prefs;
	/// it also runs from OnDestroy, so leaving the menu by any route saves.
	/// </summary>
	public void SalvaConfig(){		
		
		try{
		
		// May be both true on first runs
		if (jogarANoite.isOn) jogarTempoLocal.isOn = false;
		// Same exclusion as in CarregaConfig, so the saved pair is never both 1 and night wins a
		// tie.
		if (jogarTempoLocal.isOn) jogarANoite.isOn = false;

		if (jogarANoite.isOn) {
			CyveviaPrefs.SetInt ("jogarANoite", 1);
		} else {
			CyveviaPrefs.SetInt ("jogarANoite", 0);
		}

		if (jogarTempoLocal.isOn) {
			CyveviaPrefs.SetInt ("jogarTempoLocal", 1);
		} else {
			CyveviaPrefs.SetInt ("jogarTempoLocal", 0);
		}

		if (jogarComChuva.isOn) {
			CyveviaPrefs.SetInt ("tahChovendo", 1);
		} else {
			CyveviaPrefs.SetInt ("tahChovendo", 0);
		}
	
		}catch{

		}

		// The stored cap only counts when advanced settings are on; otherwise it is forced to 30.
		// Example: maxFPS 60 with advanced on gives targetFrameRate 60, and with advanced off
		// gives 30.
		int FPSaplicar = CyveviaPrefs.GetInt("maxFPS",30);
		if (!mostrarConfigsAvancadas) FPSaplicar = 30;
        Application.targetFrameRate = FPSaplicar;
		
		// Este eh o codigo que corrige o peteleco chato ao trocar para a simulacao de 60 fps
		if (FPSaplicar>30){
			// A fixed step of 0.02 s means 50 physics steps per second, used for every cap above
			// 30.
			Time.fixedDeltaTime = 0.02f; // duas vezes por frame
		}else{
			// A fixed step of 0.0334 s is about 30 physics steps per second, matching the 30 fps
			// cap.
			Time.fixedDeltaTime = 0.0334f; // ~uma vez por frame
		}

		// Without this call, the toggles and the preset keys written earlier are only held in
		// CyveviaPrefs and not yet persisted by this method.
		CyveviaPrefs.Save ();

	}

	/// <summary>
	/// Opens or closes the options group: it flips the flag, shows or hides the group, stores 1 or
	/// 0 in prefs and tints the background to match.
	/// </summary>
	public void MostraEscondeBotoes(){
		mostrarBotoesOpcoesEntrada = !mostrarBotoesOpcoesEntrada;
		grupoBotoesUIEntrada.SetActive (mostrarBotoesOpcoesEntrada);
		if (mostrarBotoesOpcoesEntrada) {
			CyveviaPrefs.SetInt ("mostrarBotoesOpcoesEntrada", 1);
			imgFundoEntrada.color = corImgFundoMenuAberto;
		} else {
			CyveviaPrefs.SetInt ("mostrarBotoesOpcoesEntrada", 0);
			imgFundoEntrada.color = corImgFundoNormal;
		}
	}

	/// <summary>
	/// Low terrain settings: high pixel error (80), low detail density (0.2), and trees drawn up to
	/// 250 with billboards from 50.
	/// </summary>
	private void SetTerrenoOpcoesBaixas(){
		CyveviaPrefs.SetInt ("terrDetalhes", 0);
		CyveviaPrefs.SetInt ("terrDetalhesPatches", 1);
		CyveviaPrefs.SetInt ("terrPixelError", 80);
		CyveviaPrefs.SetInt ("terrBaseMapDist", 1000);
		CyveviaPrefs.SetInt ("terrDetailDist", 80);
		CyveviaPrefs.SetFloat ("terrDetailDens", 0.2f);
		CyveviaPrefs.SetInt ("terrTreeDist", 250);
		CyveviaPrefs.SetInt ("terrBillboardStart", 50);
		CyveviaPrefs.SetInt ("terrFadeLenght", 5);
		CyveviaPrefs.SetInt ("terrMaxMeshTrees", 50);
	}

	/// <summary>
	/// High terrain settings differ from the low set in detail on (1), pixel error 5, density 1,
	/// tree distance 400 and billboard start 250.
	/// </summary>
	private void SetTerrenoOpcoesAltas(){
		CyveviaPrefs.SetInt ("terrDetalhes", 1);
		CyveviaPrefs.SetInt ("terrDetalhesPatches", 1);
		CyveviaPrefs.SetInt ("terrPixelError", 5);
		CyveviaPrefs.SetInt ("terrBaseMapDist", 1000);
		CyveviaPrefs.SetInt ("terrDetailDist", 80);
		CyveviaPrefs.SetFloat ("terrDetailDens", 1f);
		CyveviaPrefs.SetInt ("terrTreeDist", 400);
		CyveviaPrefs.SetInt ("terrBillboardStart", 250);
		CyveviaPrefs.SetInt ("terrFadeLenght", 5);
		CyveviaPrefs.SetInt ("terrMaxMeshTrees", 50);
	}

	/// <summary>
	/// Starts from the high terrain set and overrides four keys. Example: terrTreeDist goes 400
	/// then 500, and terrBillboardStart goes 250 then 2000.
	/// </summary>
	private void SetTerrenoOpcoesUltras(){
		SetTerrenoOpcoesAltas();
		CyveviaPrefs.SetInt ("terrBillboardStart", 2000);
		CyveviaPrefs.SetInt ("terrFadeLenght", 200);
		CyveviaPrefs.SetInt ("terrMaxMeshTrees", 50);
		CyveviaPrefs.SetInt ("terrTreeDist", 500);
	}

	/// <summary>
	/// Low preset; it changes the quality level at once and only writes the other keys to
	/// CyveviaPrefs, where the game scenes read them.
	/// </summary>
	public void OpcoesBaixas(){
		// Quality level indices refer to the project's quality list; the low preset uses 2, and
		// every other preset here uses 5.
		QualitySettings.SetQualityLevel (2);
		SetTerrenoOpcoesBaixas ();

		CyveviaPrefs.SetInt("usarNuvensBonitas",0);
		// Enum choices are stored as ints through GetHashCode, so readers must compare them as
		// ints.
		CyveviaPrefs.SetInt("configAICarros",ProtonConstantes.AICarsModosEnum.Simples.GetHashCode());
		CyveviaPrefs.SetInt("configAIBuses",ProtonConstantes.AIBusesModosEnum.Desligado.GetHashCode());
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra",0);
		CyveviaPrefs.SetInt("usarDetalhesExtras1",0);
		CyveviaPrefs.SetInt("usarSkinsDoMapa",0);

		CyveviaPrefs.SetInt("tipoAmbiente",ProtonConstantes.TiposDeAmbienteOpcoes.Comum.GetHashCode());
		CyveviaPrefs.SetInt("luzesRealistas",0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar",ProtonConstantes.TiposPassageirosAUsarOpcoes.Reduzido.GetHashCode());
		CyveviaPrefs.SetInt("distanciaVisivel",150);

		CyveviaPrefs.SetInt("maxFPS",30);
		CyveviaPrefs.SetInt("usarSombras",0);
		CyveviaPrefs.SetInt("usarSombrasDeNoite",0);
		CyveviaPrefs.SetInt("usarEfeitos",0);
		CyveviaPrefs.SetInt("usarAmpBloom",0);
		CyveviaPrefs.SetInt("usarAO",0);
		CyveviaPrefs.SetInt("usarAntialiasing",0);
		CyveviaPrefs.SetInt("usarFog",0);
		CyveviaPrefs.SetInt("particulasJogador",0);
		CyveviaPrefs.SetInt("usarReflexos",0);

		CyveviaPrefs.SetInt("maxCars",10);
		CyveviaPrefs.SetInt("maxPeds",10);
		CyveviaPrefs.SetInt("maxBuses",1);
		CyveviaPrefs.SetInt("porcentagemPassageiros",15);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados",20);

		CyveviaPrefs.SetInt("retrovisorEsq",1);
		CyveviaPrefs.SetInt("retrovisorDir",0);
		CyveviaPrefs.SetInt("retrovisorMeio",0);
		CyveviaPrefs.SetInt("otimizarEspelhos",1);
		CyveviaPrefs.SetInt("otimizarF1",1);

		CyveviaPrefs.SetInt("onibusEstacionados",0);
		CyveviaPrefs.SetInt("agua",0);
		CyveviaPrefs.SetInt("arvores3D",0);
		CyveviaPrefs.SetInt("usarTrensDoMapa",0);
		CyveviaPrefs.SetInt("usarDistanciaDinamica",1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes",1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade",0);
		CyveviaPrefs.SetInt("graficosMaisSimples",0);
		CyveviaPrefs.SetInt("usarGuardaChuva",0);
		CyveviaPrefs.SetInt("usarPessoasParadasCenario",0);
		CyveviaPrefs.SetInt("somPassageirosComMotorista",0);
	}

	/// <summary>
	/// Medium preset: same quality level as high but with low terrain, simple AI traffic, no AI
	/// buses and mostly 0 effect flags.
	/// </summary>
	public void OpcoesMedias(){
		QualitySettings.SetQualityLevel (5);
		SetTerrenoOpcoesBaixas ();

		CyveviaPrefs.SetInt("usarNuvensBonitas",0);
		CyveviaPrefs.SetInt("configAICarros",ProtonConstantes.AICarsModosEnum.Simples.GetHashCode());
		CyveviaPrefs.SetInt("configAIBuses",ProtonConstantes.AIBusesModosEnum.Desligado.GetHashCode());
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra",0);
		CyveviaPrefs.SetInt("usarSkinsDoMapa",1);
		CyveviaPrefs.SetInt("usarDetalhesExtras1",0);

		CyveviaPrefs.SetInt("tipoAmbiente",ProtonConstantes.TiposDeAmbienteOpcoes.Comum.GetHashCode());
		CyveviaPrefs.SetInt("luzesRealistas",0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar",ProtonConstantes.TiposPassageirosAUsarOpcoes.Todos.GetHashCode());
		CyveviaPrefs.SetInt("distanciaVisivel",400);

		CyveviaPrefs.SetInt("maxFPS",30);
		CyveviaPrefs.SetInt("usarSombras",0);
		CyveviaPrefs.SetInt("usarSombrasDeNoite",0);
		CyveviaPrefs.SetInt("usarEfeitos",0);
		CyveviaPrefs.SetInt("usarAmpBloom",0);
		CyveviaPrefs.SetInt("usarAO",0);
		CyveviaPrefs.SetInt("usarAntialiasing",0);
		CyveviaPrefs.SetInt("usarFog",0);
		CyveviaPrefs.SetInt("particulasJogador",1);
		CyveviaPrefs.SetInt("usarReflexos",0);

		CyveviaPrefs.SetInt("maxCars",15);
		CyveviaPrefs.SetInt("maxPeds",10);
		CyveviaPrefs.SetInt("maxBuses",3);
		CyveviaPrefs.SetInt("porcentagemPassageiros",25);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados",60);

		CyveviaPrefs.SetInt("retrovisorEsq",1);
		CyveviaPrefs.SetInt("retrovisorDir",1);
		CyveviaPrefs.SetInt("retrovisorMeio",0);
		CyveviaPrefs.SetInt("otimizarEspelhos",1);
		CyveviaPrefs.SetInt("otimizarF1",1);

		CyveviaPrefs.SetInt("onibusEstacionados",1);
		CyveviaPrefs.SetInt("agua",1);
		CyveviaPrefs.SetInt("arvores3D",0);
		CyveviaPrefs.SetInt("usarTrensDoMapa",0);
		CyveviaPrefs.SetInt("usarDistanciaDinamica",1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes",1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade",0);
		CyveviaPrefs.SetInt("graficosMaisSimples",0);
		CyveviaPrefs.SetInt("usarGuardaChuva",0);
		CyveviaPrefs.SetInt("usarPessoasParadasCenario",0);
		CyveviaPrefs.SetInt("somPassageirosComMotorista",1);

	}

	/// <summary>
	/// High preset and the base for Ultra, which calls it first and then overrides.
	/// </summary>
	public void OpcoesAltas(){
		QualitySettings.SetQualityLevel (5);
		SetTerrenoOpcoesAltas ();

		CyveviaPrefs.SetInt("usarNuvensBonitas",0);
		CyveviaPrefs.SetInt("configAICarros",ProtonConstantes.AICarsModosEnum.Avancado.GetHashCode());
		CyveviaPrefs.SetInt("configAIBuses",ProtonConstantes.AIBusesModosEnum.Avancado.GetHashCode());
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra",1);
		CyveviaPrefs.SetInt("usarSkinsDoMapa",1);
		CyveviaPrefs.SetInt("usarDetalhesExtras1",1);

		CyveviaPrefs.SetInt("tipoAmbiente",ProtonConstantes.TiposDeAmbienteOpcoes.Comum.GetHashCode());
		CyveviaPrefs.SetInt("luzesRealistas",0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar",ProtonConstantes.TiposPassageirosAUsarOpcoes.Comum.GetHashCode());
		CyveviaPrefs.SetInt("distanciaVisivel",999);

		// Stores 60, but SalvaConfig only applies it when advanced settings are shown; otherwise
		// the game still runs at 30.
		CyveviaPrefs.SetInt("maxFPS",60);
		CyveviaPrefs.SetInt("usarSombras",1);
		CyveviaPrefs.SetInt("usarSombrasDeNoite",0);
		CyveviaPrefs.SetInt("usarAO",0);
		CyveviaPrefs.SetInt("usarEfeitos",0);
		CyveviaPrefs.SetInt("agua",0);
		CyveviaPrefs.SetInt("usarAmpBloom",0);
		CyveviaPrefs.SetInt("usarAntialiasing",1);
		CyveviaPrefs.SetInt("usarFog",1);
		CyveviaPrefs.SetInt("particulasJogador",1);
		CyveviaPrefs.SetInt("usarReflexos",1);

		CyveviaPrefs.SetInt("maxCars",60);
		CyveviaPrefs.SetInt("maxPeds",30);
		CyveviaPrefs.SetInt("maxBuses",5);
		CyveviaPrefs.SetInt("porcentagemPassageiros",30);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados",90);

		CyveviaPrefs.SetInt("retrovisorEsq",1);
		CyveviaPrefs.SetInt("retrovisorDir",1);
		CyveviaPrefs.SetInt("retrovisorMeio",1);
		CyveviaPrefs.SetInt("otimizarEspelhos",1);
		CyveviaPrefs.SetInt("otimizarF1",0);

		CyveviaPrefs.SetInt("onibusEstacionados",1);
		CyveviaPrefs.SetInt("arvores3D",0);
		CyveviaPrefs.SetInt("usarTrensDoMapa",1);
		CyveviaPrefs.SetInt("usarDistanciaDinamica",1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes",1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade",0);
		CyveviaPrefs.SetInt("graficosMaisSimples",0);
		CyveviaPrefs.SetInt("usarGuardaChuva",1);
		CyveviaPrefs.SetInt("usarPessoasParadasCenario",1);
		CyveviaPrefs.SetInt("somPassageirosComMotorista",1);

	}

	/// <summary>
	/// Ultra applies the high preset and the Ultra terrain, overrides many keys, then offers a
	/// dialog for even heavier settings.
	/// </summary>
	public void OpcoesUltra(){

		// Order matters: the high preset must run first, since every line after it overwrites some
		// of its keys, such as maxCars going from 60 to 100.
		OpcoesAltas();
		// Also resets terrDetailDist to 80 through the high terrain call, which is why the line
		// setting it to 250 must come after this one.
		SetTerrenoOpcoesUltras();

		CyveviaPrefs.SetInt("agua",1);
		CyveviaPrefs.SetInt("usarNuvensBonitas",1);

		CyveviaPrefs.SetInt("terrDetailDist",250); // Grama/capim longe demais com o Ultra no Urbano. Ajustei um pouquinho.
		CyveviaPrefs.SetInt("configAICarros",ProtonConstantes.AICarsModosEnum.AvancadoMax.GetHashCode());
		CyveviaPrefs.SetInt("configAIBuses",ProtonConstantes.AIBusesModosEnum.AvancadoMax.GetHashCode());
		CyveviaPrefs.SetInt("usarSkinsDoMapa",1);
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra",1);
		CyveviaPrefs.SetInt("tipoAmbiente",ProtonConstantes.TiposDeAmbienteOpcoes.MuitoRealistico.GetHashCode());
		CyveviaPrefs.SetInt("luzesRealistas",1);
		CyveviaPrefs.SetInt("usarSombrasDeNoite",0);

		CyveviaPrefs.SetInt("maxCars",100);
		CyveviaPrefs.SetInt("maxPeds",60);
		CyveviaPrefs.SetInt("maxBuses",10);
		CyveviaPrefs.SetInt("usarAO",0);
		// Ultra's view distance of 900 is below high's 999; only the optional extra settings raise
		// it to 1200.
		CyveviaPrefs.SetInt("distanciaVisivel",900);

		CyveviaPrefs.SetInt("arvores3D",1);
		CyveviaPrefs.SetInt("usarEfeitos",2); // High (0=Off; 1=Medium; 2=High)
		CyveviaPrefs.SetInt("usarAmpBloom",1);
		CyveviaPrefs.SetInt("usarTrensDoMapa",1);
		CyveviaPrefs.SetInt("usarDistanciaDinamica",0);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes",1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade",1);
		CyveviaPrefs.SetInt("usarGuardaChuva",1);
		CyveviaPrefs.SetInt("usarPessoasParadasCenario",1);
		CyveviaPrefs.SetInt("somPassageirosComMotorista",1);

		// The default Ultra values are already stored before the dialog appears, so picking the
		// cancel label keeps them. Example: distanciaVisivel stays 900 unless the callback runs
		// and sets 1200.
		try{
			if (ehEng){
				EasyMessageBox.Show("If you have a top modern high-end GPU you may enable even more features. They may cause fps drop on entry-level GPUs, like GTX 1050 and lower, specially when raining at night.\n\nDo you want these extra features? You may change individual settings later at other options (graphics, simulation, etc).", null,null, null,false,null, "Nope, keep Default Ultra",null,null, "Apply Ultra for high-end modern GPUs",()=>{
					OpcoesUltraGPUsTops();
				});
			}else{
				EasyMessageBox.Show("Se você tiver uma placa de vídeo moderna das tops, você pode ativar ainda mais recursos. Eles podem causar quedas de fps nas GPUs de entrada, como a GTX 1050 e inferiores, especialmente à noite com chuva.\n\nQuer experimentar estas configurações extras? Depois você poderá reconfigurar as coisas individualmente nas demais opções (gráficas, simulação etc).", null,null, null,false,null, "Manter o Ultra Padrão",null,null, "Aplicar Ultra para placas de vídeo top e recentes",()=>{
					OpcoesUltraGPUsTops();
				});
			}
		}catch{
		}
	}

	/// <summary>
	/// Extra Ultra overrides, run only from the dialog callback; they turn on night shadows and
	/// ambient occlusion and set water level 2.
	/// </summary>
	private void OpcoesUltraGPUsTops(){
		CyveviaPrefs.SetInt("usarNuvensBonitas",1);
		CyveviaPrefs.SetInt("usarSombrasDeNoite",1);
		CyveviaPrefs.SetInt("usarAO",1);
		// Overwrites the 900 stored by OpcoesUltra, after that method has returned.
		CyveviaPrefs.SetInt("distanciaVisivel",1200);
		CyveviaPrefs.SetInt("agua",2);
	}

	/// <summary>
	/// Preset used on first run and after a reset; it writes the quality level, low terrain and a
	/// moderate set of flags and traffic limits.
	/// </summary>
	public void OpcoesMotoG1(){
		
		QualitySettings.SetQualityLevel (5);
		SetTerrenoOpcoesBaixas ();

		CyveviaPrefs.SetInt("configAICarros",ProtonConstantes.AICarsModosEnum.Simples.GetHashCode());
		CyveviaPrefs.SetInt("configAIBuses",ProtonConstantes.AIBusesModosEnum.Desligado.GetHashCode());
		CyveviaPrefs.SetInt("usarSkinsDoMapa",1);
		CyveviaPrefs.SetInt("usarVidrosMolhadosUltra",0);
		CyveviaPrefs.SetInt("usarDetalhesExtras1",0);

		CyveviaPrefs.SetInt("tipoAmbiente",ProtonConstantes.TiposDeAmbienteOpcoes.Comum.GetHashCode());
		CyveviaPrefs.SetInt("tiposPassageirosAUsar",ProtonConstantes.TiposPassageirosAUsarOpcoes.Comum.GetHashCode());
		CyveviaPrefs.SetInt("distanciaVisivel",200);

		CyveviaPrefs.SetInt("maxFPS",30);
		CyveviaPrefs.SetInt("usarSombras",0);
		CyveviaPrefs.SetInt("usarSombrasDeNoite",0);
		CyveviaPrefs.SetInt("usarAO",0);
		CyveviaPrefs.SetInt("usarEfeitos",0);
		CyveviaPrefs.SetInt("agua",0);
		CyveviaPrefs.SetInt("usarAmpBloom",0);
		CyveviaPrefs.SetInt("usarAntialiasing",1);
		CyveviaPrefs.SetInt("usarFog",0);
		CyveviaPrefs.SetInt("particulasJogador",1);
		CyveviaPrefs.SetInt("usarReflexos",1);

		CyveviaPrefs.SetInt("maxCars",15);
		CyveviaPrefs.SetInt("maxPeds",10);
		CyveviaPrefs.SetInt("maxBuses",2);
		CyveviaPrefs.SetInt("porcentagemPassageiros",30);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados",50);

		CyveviaPrefs.SetInt("retrovisorEsq",1);
		CyveviaPrefs.SetInt("retrovisorDir",1);
		CyveviaPrefs.SetInt("retrovisorMeio",0);
		CyveviaPrefs.SetInt("otimizarEspelhos",1);
		CyveviaPrefs.SetInt("otimizarF1",1);

		CyveviaPrefs.SetInt("onibusEstacionados",1);
		CyveviaPrefs.SetInt("usarTrensDoMapa",1);
		CyveviaPrefs.SetInt("usarDistanciaDinamica",1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes",1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade",0);
		CyveviaPrefs.SetInt("usarGuardaChuva",0);
		CyveviaPrefs.SetInt("usarPessoasParadasCenario",0);
		CyveviaPrefs.SetInt("somPassageirosComMotorista",1);

	}

	/// <summary>
	/// Lighter variant built on OpcoesMotoG1: it runs that preset, then lowers traffic, turns off
	/// mirrors, reflections and antialiasing, and cuts view distance from 200 to 150.
	/// </summary>
	public void OpcoesMotoG1Leve () {
		OpcoesMotoG1();
		// OpcoesMotoG1 already applied the low terrain set, so calling it again stores the same
		// terrain values.
		SetTerrenoOpcoesBaixas ();

		CyveviaPrefs.SetInt("usarAmpBloom",0);
		CyveviaPrefs.SetInt("configAICarros",ProtonConstantes.AICarsModosEnum.Simples.GetHashCode());
		CyveviaPrefs.SetInt("configAIBuses",ProtonConstantes.AIBusesModosEnum.Desligado.GetHashCode());
		CyveviaPrefs.SetInt("usarSkinsDoMapa",0);
		CyveviaPrefs.SetInt("tiposPassageirosAUsar",ProtonConstantes.TiposPassageirosAUsarOpcoes.Todos.GetHashCode());
		CyveviaPrefs.SetInt("distanciaVisivel",150);

		CyveviaPrefs.SetInt("particulasJogador",0);
		CyveviaPrefs.SetInt("usarReflexos",0);

		CyveviaPrefs.SetInt("maxCars",10);
		CyveviaPrefs.SetInt("maxPeds",10);
		CyveviaPrefs.SetInt("maxBuses",2);
		CyveviaPrefs.SetInt("usarAntialiasing",0);
		CyveviaPrefs.SetInt("porcentagemPassageiros",25);
		CyveviaPrefs.SetInt("porcentagemCarrosEstacionados",25);

		CyveviaPrefs.SetInt("retrovisorEsq",0);
		CyveviaPrefs.SetInt("retrovisorDir",0);
		CyveviaPrefs.SetInt("retrovisorMeio",0);
		CyveviaPrefs.SetInt("otimizarEspelhos",1);
		CyveviaPrefs.SetInt("otimizarF1",1);

		CyveviaPrefs.SetInt("onibusEstacionados",0);
		CyveviaPrefs.SetInt("usarTrensDoMapa",0);
		CyveviaPrefs.SetInt("usarDistanciaDinamica",1);
		CyveviaPrefs.SetInt("otimizarLuzesDistantes",1);
		CyveviaPrefs.SetInt("espelhosMaisQualidade",0);
		CyveviaPrefs.SetInt("usarGuardaChuva",0);
		CyveviaPrefs.SetInt("usarPessoasParadasCenario",0);
		CyveviaPrefs.SetInt("somPassageirosComMotorista",0);

	}

	/// <summary>
	/// Main start button: stores the closed menu state and the config, then shows the compatibility
	/// notice until its pref is set to 0, after which it goes straight to bus selection.
	/// </summary>
	public void IniciarJogo(){

		try{
			
		// Salvo o estado dos botoes na entrada (se mostrar ou nao)
		SalvaEstadoBotoesEntrada();

		// Me certifico de ter salvo tudo
		SalvaConfig();

		// The default of 1 means a fresh install always sees the compatibility scene first.
		if (CyveviaPrefs.GetInt("mostrarAvisoDeCompatibilidade",1)==1){
			SceneManager.LoadScene ("avisoCompatibilidade", LoadSceneMode.Single);		
		}else{
			SceneManager.LoadScene("LOAD1_cenaEscolhaOnibus", LoadSceneMode.Single);		
		}

		}catch{
			// Any exception thrown while saving or loading shows the error panel instead of
			// leaving the menu unchanged.
			AtivaBSODOBB();
		}
	}



	public void FechaJogo(){
		Application.Quit ();
	}

	public void clicouOpcoesSom(){
		SceneManager.LoadScene ("op som", LoadSceneMode.Single);
	}

	public void clicouOpcoesJogo(){
		SceneManager.LoadScene ("op jogo", LoadSceneMode.Single);
	}
	public void clicouOpcoesGraficos(){
		SceneManager.LoadScene ("op graficos", LoadSceneMode.Single);
	}

	/// <summary>
	/// Always stores 0, so every trip into the game brings the player back to a menu with the
	/// options group closed.
	/// </summary>
	private void SalvaEstadoBotoesEntrada(){
		CyveviaPrefs.SetInt("mostrarBotoesOpcoesEntrada",0); // Sempre salva o estado fechado quando em fase de jogo salva
	}


	/// <summary>
	/// Resumes the last session: it clears the savegame-load flag, saves as the other start paths
	/// do, and lets ProtonConstantes load the stored entry point.
	/// </summary>
	public void IniciarJogoSalvo(){

		try{

		// Clearing the flag keeps the continue button enabled on the next return, since Start only
		// turns it off when this pref is 1.
		CyveviaPrefs.SetInt ("loadSaveGame", 0);

		// Salvo o estado dos botoes na entrada (se mostrar ou nao)
		SalvaEstadoBotoesEntrada();

		// Me certifico de ter salvo tudo
		SalvaConfig();

		// Carrego o entry point que será exatamente o mesmo da rodada salva
		ProtonConstantes.CarregaMapaAgora();

		}catch{
			AtivaBSODOBB();
		}
	}

	/// <summary>
	/// Sets the defaults for a fresh or reset install by applying the OpcoesMotoG1 preset.
	/// </summary>
	private void ConfiguraPelaPrimeiraVez(){
		Debug.LogError("Configurando pela primeira vez");

		// Config minima volta pra qualidade media padrão
		OpcoesMotoG1();

	}

	/// <summary>
	/// Runs before Start; the order matters because CarregaConfig and the button setup need the
	/// language, the advanced flag and the first-run defaults already in place.
	/// </summary>
	public void Awake(){

		instance = this;
		// Fix timescale for sure
		Time.timeScale = 1f;

		// Counted here, not in Start, so that Start can tell the first visit of the process (value
		// 1) from later ones.
		qtdeRuns++;

		// Returns screen sleep to the system setting when the menu opens.
		Screen.sleepTimeout =  SleepTimeout.SystemSetting; // default

		// SalvaConfig reads this flag to decide whether the stored maxFPS is used or forced to 30.
		mostrarConfigsAvancadas = CyveviaPrefs.GetInt ("mostrarConfigsAvancadas", 0) == 1;
	
		// Teste de primeira execucao
		string firstCheckFileInfo = Application.persistentDataPath + "/firstrun.check";
		// The marker file decides the first run: if it is missing and can now be created, defaults
		// are applied once. If the folder cannot be written, creation fails quietly and defaults
		// are never applied here.
		if (!File.Exists (firstCheckFileInfo)) {
			try{
				// Dispose closes the handle right away, so the marker is a plain empty file and
				// the check below can see it.
				File.Create (firstCheckFileInfo).Dispose ();
			}catch{
				
			}
			// Checked again after the create attempt, so a failed create is treated as not being a
			// first run.
			if (File.Exists (firstCheckFileInfo)) {
				// Eh PRIMEIRA execucao, arquivo nao existe e criou com sucesso
				ConfiguraPelaPrimeiraVez();
			}else{
				// Nao pode salvar na pasta, vai ficar sempre assim (tava assim antes da criacao deste arquivo)			
			}
		}

		/////////// Entrypoint pad p nao dar bolinha na escolha do idioma
		if (CyveviaPrefs.GetString ("idioma", "en-US").Equals ("en-US")) {
			// A missing "idioma" key falls back to "en-US", so English is the default language.
			ehEng = true;
		} else {
			ehEng = false;
		}

		// Loads the weather and time toggles before the button layout is decided.
		CarregaConfig ();

		// Templates: Oculta todos os botoes padrão
		btBaixo.SetActive(false);
		btMedio.SetActive(false);
		btAlto.SetActive(false);
		btUltra.SetActive(false);

		// Two layouts for the start button: the small button plus the mods button when mods are
		// allowed, or just the large button otherwise.
		if (liberarMods){
			btIniciarJogoGrande.SetActive(false);
			btIniciarJogoPequeno.SetActive(true);
			btJogarComMods.SetActive(true);
		}else{
			btIniciarJogoPequeno.SetActive(false);
			btJogarComMods.SetActive(false);
			btIniciarJogoGrande.SetActive(true);
		}

		// Mostra os botoes de opcoes de acordo com o ultimo estado salvo
		mostrarBotoesOpcoesEntrada = CyveviaPrefs.GetInt ("mostrarBotoesOpcoesEntrada", 0) == 1; // para chamar o contrario, pois isso eh equivalente a clicar no botao, ja chamando as mudanças
		// The saved state is read as true, reset to false, and then flipped back by
		// MostraEscondeBotoes, which also applies the tint and shows the group the same way a
		// click would.
		if (mostrarBotoesOpcoesEntrada){
			mostrarBotoesOpcoesEntrada = false;
			MostraEscondeBotoes();
		}	

	}

	/// <summary>
	/// Sets up Unity Ads once per process with the game id of the current edition; it returns early
	/// when ProtonConstantes rules out ads for this user, and any exception is swallowed.
	/// </summary>
	private void InicializaUnityAds(){
		
		try{
			
		// Verifica se pode mostrar ads pra este user
		bool pularIncializacaoAds = false;
		if (!ProtonConstantes.PodeMostrarAdsPraEsseUser()){
			pularIncializacaoAds = true;
		}

		if (pularIncializacaoAds){
			Debug.Log("Pulando incializacao dos ads");
			return;
		}

		string realAdsGameID = "";

		// Highway edition first, then lite urban, then full urban, so the highway id is used even
		// if the lite flag is also set.
		if (MEPCONTROL.ehRodoviario){
			realAdsGameID = ProtonConstantes.UNITY_ADS_GAMEID_RODOVIARIO;
		}else if (MEPCONTROL.ehVersaoLite){
			realAdsGameID = ProtonConstantes.UNITY_ADS_GAMEID_URBANO_LITE;
		}else{
			realAdsGameID = ProtonConstantes.UNITY_ADS_GAMEID_URBANO_FULL;		
		}	

		// Skipping when already set up avoids a second Initialize on later visits to the menu.
		if (Advertisement.isInitialized){
			Debug.Log("Unity Ads ja inicializado!");
			return;

		}else{
			Debug.Log("Inicializando Unity Ads");

			// The second argument is the test-mode flag, passed as false.
			Advertisement.Initialize (realAdsGameID, false); // Per Game
		}

		}catch{
		}

	}



	/// <summary>
	/// Shows the supporter password request at most once: it returns for id 1, once the PlayerPrefs
	/// flag is set, or once this session has already shown it.
	/// </summary>
	public void MostraMsgPraPedirASenha(int id){

		if (id == 1) {
			return;
		}


		// A missing key reads as 0, so the message can appear until the callback stores 1.
		if (PlayerPrefs.GetInt ("temp_japediuasenha") == 1) {
			return;
		}
		// The static flag stops repeats within the process; the PlayerPrefs flag stops them across
		// launches.
		if (jaMostrouMsgRestauracao) {
			return;
		}

		// Set before the dialog is built, so even if building it throws, the message is not tried
		// again this session.
		jaMostrouMsgRestauracao = true; // Apenas pro jogo, pra nao pintar varias janelas em looping caso o servidor tenha caido

		try{
			string mensagemsolicitaID = "";

			string txtBotao1 = "";
			string txtBotao2 = "";

			if (ehEng) {
				txtBotao1 = "Ok, remember me";
				txtBotao2 = "Thanks, I already have it";
			} else {
				txtBotao1 = "Ok, lembre-me depois";
				txtBotao2 = "Obrigado, já tenho a senha";									
			}

			string emailSenha = "";
			if (MEPCONTROL.ehRodoviario) {
				emailSenha = ProtonConstantes.emailRodoviario;			
			} else {
				emailSenha = ProtonConstantes.emailUrbano;			
			}

			if (ehEng) {
				mensagemsolicitaID = "Hey! It seems that you are a supporter! Thank you very much! Please send us the invoice number from Google to get the password for restoration (L2/L3) and for PC (L3 only). It will be necessary if you reinstall the app or switch device. Copy the GPA or the invoice number that Google has emailed to you and send it to:\n\n"+emailSenha+"\n\nResponse will be in two working days. Find the GPA at pay.google.com. You may continue using the app ;)";
			} else {
				mensagemsolicitaID = "Ei, parece que você é um colaborador! Muito obrigado pelo apoio! Por favor, envie seu número do pedido do Google para obter a senha de restauração (L2/L3) e de PC (somente L3). Ela será necessária ao reinstalar o app ou ao trocar de aparelho. Copie o GPA ou número do pedido que o Google te mandou por e-mail e envie para:\n\n"+emailSenha+"\n\nA resposta virá em até dois dias úteis. Encontre o GPA em pay.google.com. Você pode continuar usando o app :)";									
			}
													
			// The callback stored with the second button text sets the PlayerPrefs flag; the first
			// button only closes, so the message can return on a later launch.
			EasyMessageBox.Show(mensagemsolicitaID, null,null, null,false,null, txtBotao1,null,null, txtBotao2,()=>{
					PlayerPrefs.SetInt ("temp_japediuasenha", 1);			
			});

		}catch{

		}

	}
		
	/// <summary>
	/// Builds the supporter label from the access-level text, adds " (LITE)" for the lite edition,
	/// then the app version and graphics API in parentheses.
	/// </summary>
	public void AtualizaTextoColaboradorEntrada(){
		// Pode ter acabado de atualizar o nick nao so' no coroutina da propria home
		txtColaborador.text = ProtonConstantes.GetAndSetCurrentUserAccessLevel ();

		if (MEPCONTROL.ehVersaoLite) {
			txtColaborador.text = txtColaborador.text + " (LITE)";
		}

		// The platform text is fixed, so the label says Android on every platform.
		txtColaborador.text = txtColaborador.text + " (v"+Application.version+" - Android  "+UnityEngine.SystemInfo.graphicsDeviceType+")";

	}

	/// <summary>
	/// Runs after Awake on each visit; it updates the round counter, sets up the continue button,
	/// refreshes the label, then starts the ban check and ads setup.
	/// </summary>
	void Start(){

		try{
		// Calculo de odometro (lifetime toda vida)
		qtdeRodadasSalva = CyveviaPrefs.GetInt("qtdeRodadasSalva",0);
		// Example: a stored 41 becomes 42 and is written back; if reading or writing throws, the
		// counter restarts at 0.
		qtdeRodadasSalva++;
        	CyveviaPrefs.SetInt("qtdeRodadasSalva",qtdeRodadasSalva);

		}catch{
			qtdeRodadasSalva = 0;
        	CyveviaPrefs.SetInt("qtdeRodadasSalva",0);
		}

		Debug.Log ("Quantidade de rodadas da home: "+qtdeRodadasSalva.ToString());

		// "zzz" is a default meaning no entry point was ever saved, so there is nothing to
		// continue.
		if (CyveviaPrefs.GetString ("entrypoint", "zzz").Equals ("zzz")) {
			// Botao Salvar jogo deve iniciar desabilitado
			btContinuarJogoBotao.interactable = false;
		}
		if (CyveviaPrefs.GetInt("loadSaveGame",0)==1) {
			// Desabilita tmb na volta de jogo, caso o cara tenha carregado um savegame
			btContinuarJogoBotao.interactable = false;
		}


		// Reads the flag from MEPCONTROL, which ToggleMostrarSystemInfo writes, so the toggle
		// shows the value kept in that static field.
		tgSystemInfo.isOn = MEPCONTROL.mostrarSystemInfo;

		AtualizaTextoColaboradorEntrada();

		// Skipped on the first visit of the process (qtdeRuns 1); on later returns from the game,
		// prefs are flushed at once.
		if (qtdeRuns>1){
			// Nao faz sentido ficar salvando a cada run
			CyveviaPrefs.SaveNow ();
		}
        		

		// Ban Pra galera pirata tambem. :)
        StartCoroutine(ProtonConstantes.ChecaBan(ProtonConstantes.GetCurrentUserID(false)));

		// Called last so that a failure in ads setup, which is caught inside it anyway, cannot
		// stop the earlier steps.
		InicializaUnityAds();
	}

	/// <summary>
	/// Opens the savegame list scene instead of loading a save here; it stores only the closed menu
	/// state and leaves saving the config to OnDestroy.
	/// </summary>
	public void CarregarSaveGamme(){
		try{
		// Salvo o estado dos botoes na entrada (se mostrar ou nao)
		SalvaEstadoBotoesEntrada();

		// Nao posso mais carregar que compilo tudo ja pois os objetos nao estao carregados aqui e b_estacoesPaineis era null
		SceneManager.LoadScene ("cenaSavegames", LoadSceneMode.Single);
		}catch{
			AtivaBSODOBB();
		}

	}

	/// <summary>
	/// Loads the preload scene additively, only while cyveviaRootPreload has no instance, so it
	/// loads once and stays beside the current scene.
	/// </summary>
	private void CarregaPreload(){
		// Carrega as configs apenas na primeira vez
        if (cyveviaRootPreload.instancia == null){
            SceneManager.LoadSceneAsync ("XXPCPRELOAD",LoadSceneMode.Additive);	
        }
	}

	// Abre a tela de registro da senha de acesso
	public void clicouTelaSenha(){
        SceneManager.LoadScene ("cenaSenha");
	}


	/// <summary>
	/// Opens the help page for the current edition, using the same choice as clicouFace.
	/// </summary>
	public void clicouDownloadPC(){
		if (MEPCONTROL.ehRodoviario){
			Application.OpenURL(ProtonConstantes.siteAjudaRodoviario);
		}else{
			Application.OpenURL(ProtonConstantes.siteAjudaUrbano);
		}
	}

	/// <summary>
	/// Saving on destroy covers every exit from the menu, including scene changes that skip the
	/// explicit save calls.
	/// </summary>
	void OnDestroy(){

		// Salva configuracoes qdo o app for fechado
		SalvaConfig ();

		// Cleared last, after SalvaConfig has used the toggles, so a stale reference does not
		// outlive the scene.
		instance = null;
	}



	//////////////////////////////////////////////////////// LIDA COM TRADUCAO DO JOGO (INGLES/PORTUGUES)

	private void ChamaEGravaTraducao(string linguagemNova){
		// Entrar no jogo ja setada a linguagem
		CYVEVIACanvasEntrada_Translate.linguagemDoJogo = linguagemNova;

		// Forco gravar
		CyveviaPrefs.SetString ("idioma",CYVEVIACanvasEntrada_Translate.linguagemDoJogo);

		// Reinicio a tela do jogo para atualizar os textos
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Sets Portuguese, stores "pt-BR" under "idioma" and reloads scene 0, after which Awake sets
	/// ehEng to false because the value is not "en-US".
	/// </summary>
	public void TraduzPortugues(){
		ChamaEGravaTraducao ("pt-BR");
	}

	/// <summary>
	/// Stores "en-US", the only value for which Awake sets ehEng to true, then reloads scene 0 so
	/// all texts are rebuilt.
	/// </summary>
	public void TraduzIngles(){
		ChamaEGravaTraducao ("en-US");
	}

	//////////////////////////////////////////////////////
}
