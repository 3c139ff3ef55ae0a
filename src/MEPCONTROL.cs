/*
 * Acts as the game's central settings and environment controller, sitting on the object that
 * carries the main gameplay camera. Awake runs first and fills dozens of public static fields from
 * CyveviaPrefs and marker files, so other classes can read them from anywhere. It then sets up the
 * camera, the screen resolution, the traffic prefabs and the additive scenes for the chosen map.
 * Start relies on those values to set day or night lighting and the skybox, pick a random outside
 * temperature and schedule repeating work. That work covers garbage collection, unloading assets,
 * weather temperature and the street-clock displays. Update refreshes the modifier-key flags,
 * input permission, screenshots, the dynamic night ambience and the traffic-audio flag every
 * frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using SleekRender;
using Leguar.DotMatrix;

/// <summary>
/// Single instance reachable through the static instance field, which Awake sets and OnDestroy
/// clears; most state is static, so it outlives the component across scene loads.
/// </summary>
public  class MEPCONTROL : MonoBehaviour {

	// Profile selection
	public static bool ehVersaoRestritaPraColaboradores = false;
    /// <summary>
    /// When true, Awake forces usarVPPAutomatico on and ignores the stored preference.
    /// </summary>
    public static bool ehRodoviario = false;
    public static bool ehVersaoLite = false;
    public static bool usarOnibusDev = false;

    /// <summary>
    /// Recomputed every frame in Update as the inverse of the console being open; the screenshot
    /// key is ignored while it is false.
    /// </summary>
    public static bool allowGameInput = true;


	//singleton -> para fica mais facil de pegar depois
	public static MEPCONTROL instance;


	//suporte pro joystick e mobile
	public CyveviaMobileControls scriptCyveviaMobileCtrls;
	public static Light tempLight;

	//arquivos que indicam o recurso
	public static String sSufixoArquivoC1 = ".protonbus.c1";// Mod C1 não modificado (apenas conversão)
	public static String sSufixoArquivoC2 = ".protonbus.c2";// Mod C2 modificado para rodar apenas no jogo original (cast obfuscate)
	public static bool mostrarAvisoRecursoDeColaborador = false;


	/// <summary>
	/// Loaded in Awake from the "temColisao" pref and copied into
	/// MEPAI_Traffic_System_Controller.collisionsActivated.
	/// </summary>
	public static bool temColisao = false;
	/// <summary>
	/// Both flags are set in Awake purely from whether a marker file exists in the mods folder; the
	/// file contents are never read.
	/// </summary>
	public static bool gerarModCodificadoC1 = false;
	public static bool gerarModCodificadoC2 = false;

	public static bool esconderControlesMobile = false;

	public static bool usarPontosNaDireitaEmCorredores = false;
	public static bool girarCamComOVolante = false;

    /// <summary>
    /// Only consulted when TemLuzReal() is true: it then chooses between deferred lighting and
    /// forward rendering for the camera.
    /// </summary>
    public static bool permitirDeferred = true;

    /// <summary>
    /// RodaLimpeza and RodaLimpeza2 do nothing unless this counter and
    /// GerenciaTiles.contadorCenasCarregando are both zero.
    /// </summary>
    public static int contadorCenasCarregandoNaoTiled = 0;
    /// <summary>
    /// Baseline captured at the end of Start; VeSeTaChovendoEnviro falls back to it when it is
    /// neither raining nor snowing.
    /// </summary>
    float temperaturaExternaStart;
    /// <summary>
    /// Start replaces this default with a random whole number; the street clocks show it cast to
    /// int followed by " C".
    /// </summary>
    public static float temperaturaExterna = 25f;
    public static bool usarCobrador = false;
    public static bool usarPlacas = false;
    public static bool usarParticulasJogador = true;
    public static bool usarParticulasCenario = true;
    public static bool usarArvores3D = false;
    public static bool usarNuvensBonitas = false;
    /// <summary>
    /// The three modifier flags are rewritten every frame in Update, each true if either the left
    /// or the right key is held.
    /// </summary>
    public static bool apertandoShift = false;
    public static bool apertandoCtrl = false;
    public static bool apertandoAlt = false;

    /// <summary>
    /// Awake maps a stored PostProcessingV2 to Sleek, so after Awake only Nenhum, Sleek, or an
    /// out-of-range stored number can remain here.
    /// </summary>
    public static tiposEfeios usarEfeitos = tiposEfeios.Nenhum;
    public static bool usarAmplifyBloom = false;

    public enum tiposEfeios {
        Nenhum,
        Sleek,
        PostProcessingV2
    }
    private float aBloomThresholdDia = 0.75f;
    private float aBloomThresholdNoite = 0.52f;

    /// <summary>
    /// Clara and Escura apply fixed night colours once; Dinamica is recomputed every frame from the
    /// distance to the nearest car.
    /// </summary>
    public enum tiposmodoNoiteSimples {
        Clara,
        Escura,
        Dinamica
    }

    public static tiposmodoNoiteSimples modoNoiteSimples = tiposmodoNoiteSimples.Clara;
    /// <summary>
    /// Set by Awake and by DiaOuNoite; while true and Enviro is off, Update calls
    /// AplicaCorNoiteDinamica every frame.
    /// </summary>
    public static bool usarNoiteSimplesDinamica = false;
    /// <summary>
    /// The three "Escura" colours are the endpoint used when the car is closest (zeroAUm = 0) in
    /// the dynamic night blend.
    /// </summary>
    Color corEscuraambientSkyColor = new Color(0.2446105f, 0.2363213f, 0.3455882f);
	Color corEscuraambientGroundColor = new Color(0.3737682f, 0.3394248f, 0.6323529f);
	Color corEscuraambientEquatorColor = new Color(0.3088235f, 0.3088235f, 0.3088235f);
    /// <summary>
    /// The three "Clara" colours are the far endpoint (zeroAUm = 1) of the dynamic blend and the
    /// fixed colours of the Clara mode.
    /// </summary>
    Color corClaraambientSkyColor = new Color(0.4251291f, 0.4121129f, 0.5943396f);
    Color corClaraambientGroundColor = new Color(0.405225f, 0.3788715f, 0.6226415f);
    Color corClaraambientEquatorColor = new Color(0.3088235f, 0.3088235f, 0.3088235f);

    //---> para a camera ---
    public  Light lampadaSol;
	public  Light lampadaLua;
	public  static float distLuzRealPraAtivar = 300;
    public static float distLuzRealPraAtivarSobras = 150;
    public static float distLuzFakePraAtivar = 700;

    //chuva
    public  GameObject objetoDaChuva;

	//prefs
	public static bool usarSombras = false;
	public static int tipoAntiAliasing;
	public  Camera cameraAtual;
	public  static Transform transformCamera;

    //pra ativar e desativar os efeitos
    private SleekRenderPostProcess scriptSleek;


	public static bool usarAO = false;
	public static bool usarReflexos = false;
    public static bool usarReflexosSSR = false;
    public static bool usarFog = false;
    public static bool usarXFrameAccelerator = false;
	public bool usarAntialiasing = false;


	public static bool usarPessoasParadasCenario = false;
    public static bool gpusIntelIntegradas = false;
	public static bool usarGuardaChuva = true;
    public static bool usarPessoasNoCenario = true;
    public static string entryPointEscolhido = "";
	public static bool soEntrarComLetreiroCerto = false;
	public static bool usarRuasMolhadasNaChuva = true;

    public static string vCPUType = "Nyucvpu";
    public static string vCPUType2 = "Amdarmv";

    public static bool janelaMotoristaJogadorAberta = false;
	public static bool audioTrafegoAlto = false;
    public static bool suavizarAceleracao = true;

    /// <summary>
    /// Awake overwrites this default with the stored percentage scaled to a fraction, e.g. a stored
    /// 100 becomes 1.0 and 50 becomes 0.5.
    /// </summary>
    public static float porcentagemPassageiros = 10;
	public static bool otimizarEspelhos = true;
	public static bool espelhosMaisQualidade = false;
	public static bool usarSomAmbiente = true;
	public static bool usarSomCarros = true;

	public static float defaultFOVinterior = 60f;
    public static float defaultFOVexterior = 52f;
    public static float tempFOVinterior = 60f;
    public static float tempFOVexterior = 52f;

    /// <summary>
    /// ClicouTrocaCeu cycles each sky index from 0 up to its max value inclusive, so the day index
    /// takes the 18 values 0 to 17 before wrapping back to 0.
    /// </summary>
    public static int indexCeu = 0;
	public static int maxIndexCeu = 17;

	public static int indexCeuNoite = 0;
	public static int maxIndexCeuNoite = 2;

	public static int indexCeuChuva = 0;
	public static int maxIndexCeuChuva = 4;

	/// <summary>
	/// Captured only while still zero, so the first Awake records the desktop resolution and later
	/// Awakes keep it; OnDestroy and resolution option 0 restore it.
	/// </summary>
	public static int resolucaoInicialW = 0;
	public static int resolucaoInicialH = 0;

	/// <summary>
	/// When true, Update makes traffic audio loud only while the driver window is open; outside the
	/// cab traffic audio is always loud.
	/// </summary>
	public static bool ehCameraInterna = false;
	public static bool iniciarComBusLigadoEngatado = true;

	public static bool usarESC = true;
	public static bool usarASR = true;
	public static bool usarTCS = true;
	public static bool usarABS = true;
	public static bool usarSteeringHelp = true;

	public static bool interacaoComCliquesDoMouse = false;
	/// <summary>
	/// Awake loads this from prefs, raises anything at or below 50 to 50, caps it at 1000 unless
	/// advanced configs are shown, and uses it as the camera far clip distance.
	/// </summary>
	public static float distanciaVisivel = 150f;
	public static bool otimizarLuzesDistantes = true;
	public static bool mostrarInfo = false;
	public static bool mostrarSystemInfo = false;
	/// <summary>
	/// Selects the night branch in DiaOuNoite and takes priority over rain when ClicouTrocaCeu
	/// picks which sky list to cycle.
	/// </summary>
	public static bool EhNoite = false;
	public static bool userQuerGPS = true;

	public static bool usarChuvaPesada = false;
	public static bool userQuerChuva = false;
	public static bool molharAsfalto = true;//auto depois de carregar o level
	public static bool TahChovendo = false;
	public static bool TahNevando = false;

	/// <summary>
	/// Awake resets this to 1 on every load regardless of prefs.
	/// </summary>
	public static int TipoChuva = 1;//1 pra média, 2 pra forte
	public static string ativarAguaDesktop = "Ods";

	public static bool jogarTempoLocal = false;


	/// <summary>
	/// Awake reads the stored value, using the current value as default; a value of 1 or more sets
	/// the Ativado flag, anything below clears it.
	/// </summary>
	public static float multiplicadorFreioVolante = 1f;
	public static bool multiplicadorFreioVolanteAtivado = false;

	/// <summary>
	/// Awake lowers a stored High to Mid before choosing which AI traffic prefab to instantiate for
	/// the map.
	/// </summary>
	public static TiposAICarros configAICarros = TiposAICarros.Low;

	public enum TiposAICarros {
		Low = 0,
		Mid = 1,
		High = 2,
		Custom = 3
	}

	public static TiposAIBuses configAIBuses = TiposAIBuses.Low;
	public static bool usarBusLite = false;
	public static bool usarBusManual = false;
	public static bool usarVPPAutomatico = false;
	public static bool usarEmbreagem = false;

	public static bool usarSkinsDoMapa = false;
	public static bool usarModsDeSkinsNoTrafego = false;
	public static string strLigaDesligaLuz = "LigaDesligaLuz";// let's not allow this controlable for the moment


	public static bool usarLuzLeveNoBusao = true;
	/// <summary>
	/// Read from prefs only when TemLuzReal() is true; when set, AtualizaLuzesDaRua adds coloured
	/// Light components to traffic-signal objects.
	/// </summary>
	public  static bool usarLuzesSemaforos = false;
	/// <summary>
	/// These are substrings matched with Contains against object names; red is tested first, then
	/// green, then yellow, so a name containing several gets only the first match.
	/// </summary>
	public static string strSVermelho = "fVermelho";
	public static string strSVerde = "fVerde";
	public static string strSAmarelo = "fAmarelo";

    public static GameObject[] tdsAsLuzesFakesPraVerAMaisPerto;

    // -> Variaveis internas

    public enum TiposAIBuses {
        Low = 0,
        Mid = 1,
        High = 2,
        Custom = 3
    }


    /// <summary>
    /// True for any effects value other than Nenhum, including an out-of-range number cast from
    /// prefs.
    /// </summary>
    public static bool TahUsandoEfeitos() {

		return usarEfeitos != tiposEfeios.Nenhum;
	}

	/// <summary>
	/// A map counts as continuous when any GerenciaTiles component exists in the loaded scenes;
	/// Awake skips street-light and terrain setup on such maps.
	/// </summary>
	public static bool EhMapaContinuo() {
        return GameObject.FindObjectOfType(typeof(GerenciaTiles)) != null;
	}


	/// <summary>
	/// Both Enviro modes count, whether or not real lights are used.
	/// </summary>
	public  static bool UsarEnviro() {
		return (tipoAmbiente==TipoDataHoraClima.EnviroComLuzReal) || (tipoAmbiente==TipoDataHoraClima.EnviroSemLuzReal);
	}

	public static bool TemLuzReal() {
		return (tipoAmbiente==TipoDataHoraClima.EnviroComLuzReal);
    }

	/// <summary>
	/// The three TrocaCeuAgora methods and ClicouTrocaCeu return immediately unless this is true.
	/// </summary>
	public static bool TemCeuEstatico() {
		return (tipoAmbiente==TipoDataHoraClima.SimplesStaticSkybox);
	}




	public enum TipoDataHoraClima {
		SimplesStaticSkybox = 0,
		EnviroComLuzReal = 1,
		EnviroSemLuzReal = 2
	}

	public static TipoDataHoraClima tipoAmbiente = TipoDataHoraClima.SimplesStaticSkybox;


    /// <summary>
    /// Set in Awake when the "graficosMaisSimples" pref is 0; during daytime DiaOuNoite then takes
    /// ambient light from the skybox instead of the flat colours.
    /// </summary>
    public bool usarCorAmbienteBaseadaNoCeu = false;




    /// <summary>
    /// True if Alt, Shift or Ctrl is held, as sampled in the latest Update.
    /// </summary>
    public static bool apertandoTeclaModificadoraGeral() {
		return apertandoAlt||apertandoShift||apertandoCtrl;
	}

	/// <summary>
	/// Blends ambient colours and sun intensity by distance to the nearest car: the distance is
	/// clamped to 7..20 and mapped to 0..1. Example: 13.5 units gives (13.5 - 7) / 13 = 0.5, so the
	/// colours sit halfway and, without Sleek, the intensity is Lerp(0.8, 0.3, 0.5) = 0.55.
	/// </summary>
	public void AplicaCorNoiteDinamica() {
		try {
			float zeroAUm = 0;
			Transform transformCarroDoJogador = null;
			try {
				// If the lookup or the .transform access throws, the car is treated as absent.
				transformCarroDoJogador = FlareLookAt.FindClosestEnemy (transform.position).transform;
			} catch {
				transformCarroDoJogador = null;
			}
			// 10000 stands for "no car"; after clamping it becomes 20, giving zeroAUm = 1 and the
			// full Clara colours with the minimum sun intensity.
			float distAteOBusao = 10000;
			if (transformCarroDoJogador == null) {
				distAteOBusao = 10000;
			} else {
				distAteOBusao = (Vector3.Distance (transform.position, transformCarroDoJogador.position));
			}

			float distDOPonteCima = 20;
			float distDoPontoMais = 7;
			distAteOBusao = Mathf.Clamp (distAteOBusao, distDoPontoMais, distDOPonteCima);
			zeroAUm = (distAteOBusao - distDoPontoMais) / (distDOPonteCima - distDoPontoMais);
			
			RenderSettings.ambientSkyColor = Color.Lerp (corEscuraambientSkyColor, corClaraambientSkyColor, zeroAUm);
			RenderSettings.ambientGroundColor = Color.Lerp (corEscuraambientGroundColor, corClaraambientGroundColor, zeroAUm);
			RenderSettings.ambientEquatorColor = Color.Lerp (corEscuraambientEquatorColor, corClaraambientEquatorColor, zeroAUm);

			float valminimoNoiteDinamica = 0.3f;
			float valmaximoNoiteDinamica = 0.8f;

			// Sleek raises the whole range to 0.6..1.3; closer cars always get the higher
			// intensity because the Lerp runs from max to min.
			if (usarEfeitos == tiposEfeios.Sleek) {
				valminimoNoiteDinamica = 0.6f;
				valmaximoNoiteDinamica = 1.3f;
			}

			// Ambient colours are already written by now, so if lampadaSol is missing only the
			// intensity step fails and the outer catch swallows it.
			lampadaSol.intensity = Mathf.Lerp (valmaximoNoiteDinamica, valminimoNoiteDinamica, zeroAUm);
		} catch {
		}
	}

	/// <summary>
	/// Applies the lighting for the current time of day and weather. With any Enviro mode it
	/// switches to skybox ambient, destroys the sun object and returns; every other method here
	/// that touches lampadaSol wraps it in try/catch.
	/// </summary>
	public  void DiaOuNoite() {
		if (tipoAmbiente != TipoDataHoraClima.SimplesStaticSkybox) {
			RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
			try {
				Destroy (lampadaSol.gameObject);
			} catch {
			}
			return;
		}
		try {
			// At night the sun light takes the moon's colour and loses its shadows; the chosen
			// mode then sets intensity and ambient.
			if (EhNoite) {//logica de noite
				lampadaSol.color = lampadaLua.color;
				lampadaSol.shadows = LightShadows.None;

				switch (modoNoiteSimples) {
				// Clara uses intensity 1 with Sleek or 0.8 without, and the fixed Clara colours.
				case tiposmodoNoiteSimples.Clara:
					usarNoiteSimplesDinamica = false;

					if (usarEfeitos == tiposEfeios.Sleek) {
						lampadaSol.intensity = 1;
					} else {
						lampadaSol.intensity = 0.8f;
					}

					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;

					RenderSettings.ambientSkyColor = corClaraambientSkyColor;
					RenderSettings.ambientGroundColor = corClaraambientGroundColor;
					RenderSettings.ambientEquatorColor = corClaraambientEquatorColor;
					break;
				// Escura uses intensity 0.6 with Sleek or 0.3 without, and the fixed Escura
				// colours.
				case tiposmodoNoiteSimples.Escura:
					usarNoiteSimplesDinamica = false;

					if (usarEfeitos == tiposEfeios.Sleek) {
						lampadaSol.intensity = 0.6f;
					} else {
						lampadaSol.intensity = 0.3f;
					}

					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;

					RenderSettings.ambientSkyColor = corEscuraambientSkyColor;
					RenderSettings.ambientGroundColor = corEscuraambientGroundColor;
					RenderSettings.ambientEquatorColor = corEscuraambientEquatorColor;
					break;
				case tiposmodoNoiteSimples.Dinamica:

					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					usarNoiteSimplesDinamica = true;

					// Applied once here so the scene is right before the first Update; Update then
					// keeps recomputing it while the flag stays true.
					AplicaCorNoiteDinamica ();
					break;
				}

				TrocaCeuAgoraNoite (indexCeuNoite);
			} else {
				usarNoiteSimplesDinamica = false;
				// corLampadaSol is captured in Start before this call; if that capture failed it
				// holds the default all-zero colour.
				lampadaSol.color = this.corLampadaSol;

				AplicaSombras ();
				if (TahChovendo) {
					TrocaCeuAgoraChuva (indexCeuChuva);
				} else {
					TrocaCeuAgoraDia (indexCeu);
				}
				// Sky-based ambient ignores rain; otherwise rain gets flat bluish colours with the
				// sun dimmed to 0.5, and clear days get flat colours without touching sun
				// intensity.
				if (usarCorAmbienteBaseadaNoCeu) {
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
				} else if (TahChovendo) {
					lampadaSol.intensity = 0.5f;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;

					RenderSettings.ambientSkyColor = new Color (0.2869269f, 0.4786547f, 0.6397059f);
					RenderSettings.ambientEquatorColor = new Color (0.3044088f, 0.2980104f, 0.3823529f);
					RenderSettings.ambientGroundColor = new Color (0.2673551f, 0.2878937f, 0.3161765f);
				} else {
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					RenderSettings.ambientSkyColor = new Color (0.5865052f, 0.7193189f, 0.8308824f);
					RenderSettings.ambientEquatorColor = new Color (0.8455882f, 0.7706344f, 0.7025843f);
					RenderSettings.ambientGroundColor = new Color (0.375f, 0.375f, 0.375f);
				}
			}
		} catch {
		}
		// Runs even when the try block failed, so the environment lighting is refreshed with
		// whatever settings were applied.
		DynamicGI.UpdateEnvironment ();
	}
		
	Color corLampadaSol;

	/// <summary>
	/// Clears the skybox and unloads unused assets first so the previous sky material can be freed
	/// before loading "imgsSkyBoxDia/&lt;id&gt;". Resources.Load returns null rather than throwing
	/// for a missing path, so the fallback to sky 0 only runs on an exception.
	/// </summary>
	private static void TrocaCeuAgoraDia(int idCeu) {
		if (!TemCeuEstatico ()) {
			return;
		}
		try {
			RenderSettings.skybox = null;
			Resources.UnloadUnusedAssets ();
			RenderSettings.skybox = Resources.Load ("imgsSkyBoxDia/" + idCeu.ToString ()) as Material;
		} catch {
			Resources.UnloadUnusedAssets ();
			RenderSettings.skybox = Resources.Load ("imgsSkyBoxDia/0") as Material;
		}
		// Persists the static field, not the parameter; every shown caller passes that same field,
		// and Awake reads the same key back.
		CyveviaPrefs.SetInt ("indexCeu", indexCeu);
		DynamicGI.UpdateEnvironment ();
	}
	/// <summary>
	/// Same sequence as TrocaCeuAgoraDia but loads from the night sky folder and persists
	/// indexCeuNoite.
	/// </summary>
	private static void TrocaCeuAgoraNoite(int idCeu) {
		if (!TemCeuEstatico ()) {
			return;
		}
		try {
			RenderSettings.skybox = null;
			Resources.UnloadUnusedAssets ();
			RenderSettings.skybox = Resources.Load ("imgsSkyBoxNoite/" + idCeu.ToString ()) as Material;
		} catch {
			Resources.UnloadUnusedAssets ();
			RenderSettings.skybox = Resources.Load ("imgsSkyBoxNoite/0") as Material;
		}
		CyveviaPrefs.SetInt ("indexCeuNoite", indexCeuNoite);
		DynamicGI.UpdateEnvironment ();
	}
	/// <summary>
	/// Same sequence as TrocaCeuAgoraDia but loads from the rainy-day sky folder and persists
	/// indexCeuChuva.
	/// </summary>
	private static void TrocaCeuAgoraChuva(int idCeu) {
		if (!TemCeuEstatico ()) {
			return;
		}
		try {
			RenderSettings.skybox = null;
			Resources.UnloadUnusedAssets ();
			RenderSettings.skybox = Resources.Load ("imgsSkyBoxDiaChuva/" + idCeu.ToString ()) as Material;
		} catch {
			Resources.UnloadUnusedAssets ();
			RenderSettings.skybox = Resources.Load ("imgsSkyBoxDiaChuva/0") as Material;
		}
		CyveviaPrefs.SetInt ("indexCeuChuva", indexCeuChuva);
		DynamicGI.UpdateEnvironment ();
	}

	/// <summary>
	/// Advances one sky list, checking night first, then rain, then day. Example: at night with
	/// indexCeuNoite = 2 the increment gives 3, which is above maxIndexCeuNoite, so it wraps to 0
	/// and night sky 0 is loaded.
	/// </summary>
	public static void ClicouTrocaCeu() {
		if (!TemCeuEstatico ()) {
			return;
		}
		if (MEPCONTROL.EhNoite) {
			MEPCONTROL.indexCeuNoite++;
			if (MEPCONTROL.indexCeuNoite > MEPCONTROL.maxIndexCeuNoite) {
				MEPCONTROL.indexCeuNoite = 0;

			}

			MEPCONTROL.TrocaCeuAgoraNoite (MEPCONTROL.indexCeuNoite);
			return;
		}
		if (MEPCONTROL.TahChovendo) {
			MEPCONTROL.indexCeuChuva++;
			if (MEPCONTROL.indexCeuChuva > MEPCONTROL.maxIndexCeuChuva) {
				MEPCONTROL.indexCeuChuva = 0;
			}

			MEPCONTROL.TrocaCeuAgoraChuva (MEPCONTROL.indexCeuChuva);
			return;
		}
		MEPCONTROL.indexCeu++;
		if (MEPCONTROL.indexCeu > MEPCONTROL.maxIndexCeu) {
			MEPCONTROL.indexCeu = 0;
		}
		MEPCONTROL.TrocaCeuAgoraDia(MEPCONTROL.indexCeu);
	}


	private int indiceSky = -1;

	private float distDaSombraQdIniciou;

    public static string pastaScreenshots;

    public Transform entryPoint;

    // Use this for initialization
    void Start()
    {
        try
        {
            // Must run before DiaOuNoite below, which can destroy the sun object; the catch covers
            // a missing lampadaSol.
            corLampadaSol = lampadaSol.color;
        }
        catch
        {
            //not gonna fix this
        }

        distDaSombraQdIniciou = QualitySettings.shadowDistance;

        //verifica a pasta de screenshots
        pastaScreenshots = Application.persistentDataPath + "/screenshots";
        // Screenshots are saved under the persistent data path; the folder is created here so
        // CapturaScreenshot can write into it.
        if (!Directory.Exists(pastaScreenshots))
        {
            Directory.CreateDirectory(pastaScreenshots);
        }

        // Runs after Awake has loaded EhNoite, TahChovendo, the sky indices and the night mode,
        // which this call depends on.
        DiaOuNoite();

        //chama o garbage colletor pra resolver o problema de texturas não usadas ainda mas carregadas
        InvokeRepeating("RodaLimpeza", 2, 2);
        // GC.Collect runs every 2 seconds (first after 2) and UnloadUnusedAssets every 29 seconds
        // (first after 59); both skip while any scene is loading.
        InvokeRepeating("RodaLimpeza2", 59, 29);
        //nao desliga o celular
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The weather temperature check only runs with Enviro, starting immediately and repeating
        // every 10 seconds.
        if (MEPCONTROL.UsarEnviro())
        {
            InvokeRepeating("VeSeTaChovendoEnviro", 0, 10);
        }
        else
        {
            CancelInvoke("VeSeTaChovendoEnviro");
        }

        // These are the int overloads, so the maximum is exclusive: rain gives 18 to 21, night 18
        // to 24 and clear day 21 to 30.
        if (MEPCONTROL.TahChovendo)
        {
            MEPCONTROL.temperaturaExterna = UnityEngine.Random.Range(18, 22);
        }
        else if (MEPCONTROL.EhNoite)
        {
            MEPCONTROL.temperaturaExterna = UnityEngine.Random.Range(18, 25);
        }
        else
        {
            MEPCONTROL.temperaturaExterna = UnityEngine.Random.Range(21, 31);
        }

        temperaturaExternaStart = MEPCONTROL.temperaturaExterna;

        // The clocks refresh every 3 seconds starting after 1; since each call alternates time and
        // temperature, each reading stays up for 3 seconds.
        if (this.animarRelogiosDeRua)
        {
            InvokeRepeating("AtualizaRelogiosDeRua", 1, 3);
        }
    }


    /// <summary>
    /// Flips the rain object's active state relative to its current state, so two calls restore the
    /// original state.
    /// </summary>
    void AtivaDesativaChuva()
    {

        objetoDaChuva.SetActive(!objetoDaChuva.active);//chuvinha
    }

    void Update()
    {
        MEPCONTROL.apertandoShift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
        MEPCONTROL.apertandoCtrl = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
        MEPCONTROL.apertandoAlt = Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt);

        allowGameInput = !CyveviaCanvasPC.consoleAtivo;

        // GetButtonUp fires only on the frame the screenshot button is released, so holding it
        // takes one picture.
        if (allowGameInput && Input.GetButtonUp(CyveviaInputConstants.strScreenshot))
        {
            CapturaScreenshot();
        }

        // Per-frame dynamic night only applies with the static-sky setup; with Enviro the dynamic
        // flag is ignored here.
        if (!MEPCONTROL.UsarEnviro() && MEPCONTROL.usarNoiteSimplesDinamica)
        {
            AplicaCorNoiteDinamica();
        }

        if (MEPCONTROL.ehCameraInterna)
        {
            MEPCONTROL.audioTrafegoAlto = MEPCONTROL.janelaMotoristaJogadorAberta;
        }
        else
        {
            MEPCONTROL.audioTrafegoAlto = true;
        }
    }

	/// <summary>
	/// Rain is checked before snow, so with both flags set the rain range applies; the int
	/// overloads give 20 to 21 for rain and 15 to 17 for snow.
	/// </summary>
	void VeSeTaChovendoEnviro(){
		if (MEPCONTROL.TahChovendo) {
			temperaturaExterna = UnityEngine.Random.Range (20, 22);
			return;
		}
		if(MEPCONTROL.TahNevando){
			temperaturaExterna = UnityEngine.Random.Range (15, 18);
			return;
		}
		temperaturaExterna = temperaturaExternaStart;
	}

    //sends messages to text display
    bool alternarHoraETemperatura = false;
    /// <summary>
    /// Sends text to every object tagged "RelogiosDeRua", alternating between the time and the
    /// temperature on successive calls. The time text is only built when Enviro is off.
    /// </summary>
    void AtualizaRelogiosDeRua()
    {

        if (!animarRelogiosDeRua)
        {
            return;
        }

        try
        {
            alternarHoraETemperatura = !alternarHoraETemperatura;
            var relogiosDeRua = GameObject.FindGameObjectsWithTag("RelogiosDeRua");

            TextCommand textCommandPraMostarRelogio = null;
            if (alternarHoraETemperatura)
            {
                if (!MEPCONTROL.UsarEnviro())
                {
                    // Hours are not padded and minutes use two digits, e.g. 9 hours 5 minutes
                    // shows as "9:05".
                    textCommandPraMostarRelogio = new TextCommand(System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString("00"));
                }
            }
            else
            {
                textCommandPraMostarRelogio = new TextCommand(((int)MEPCONTROL.temperaturaExterna).ToString() + " C");
            }

            for (int i = 0; i < relogiosDeRua.Length; i++)
            {
                // Each tagged object must carry a DotMatrix component; the first one that throws
                // ends the loop through the outer catch, so later clocks skip that update.
                relogiosDeRua[i].GetComponent<DotMatrix>().GetController().AddCommand(textCommandPraMostarRelogio);
            }
        }
        catch
        {

        }

    }

    /// <summary>
    /// Forces a full managed collection, but only when no tiled or non-tiled scene is currently
    /// loading.
    /// </summary>
    void RodaLimpeza()
    {
        if (GerenciaTiles.contadorCenasCarregando == 0 && MEPCONTROL.contadorCenasCarregandoNaoTiled == 0)
        {
            GC.Collect();
        }
    }
    /// <summary>
    /// Frees unreferenced assets under the same loading condition as RodaLimpeza.
    /// </summary>
    void RodaLimpeza2()
    {
        if (GerenciaTiles.contadorCenasCarregando == 0 && MEPCONTROL.contadorCenasCarregandoNaoTiled == 0)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// The file name has one-second resolution (yyyyMMdd-HHmmss), so two captures within the same
    /// second target the same file.
    /// </summary>
    public void CapturaScreenshot()
    {
        string tempName = System.DateTime.Now.ToString("yyyyMMdd-HHmmss");
        UnityEngine.ScreenCapture.CaptureScreenshot(pastaScreenshots + "/" + tempName + ".png");
    }

    /// <summary>
    /// Builds &lt;persistentDataPath&gt;/mod/&lt;numero&gt;/ and its modmepbus.ini, then runs
    /// CarregaBusao's loader as a coroutine owned by this component; a CarregaBusao component must
    /// be on the same object.
    /// </summary>
    public void CarregaModNumero(string numero)
    {
        String caminho = Application.persistentDataPath + "/mod/" + numero + "/";
        String caminhoDoIni = caminho + "modmepbus.ini";
        StartCoroutine(GetComponent<CarregaBusao>().CarregaBusaoAgora(caminhoDoIni, caminho, entryPoint));
    }



    /// <summary>
    /// Drops to a low-end profile: no shadows, traffic limits of 10 cars and 10 pedestrians with
    /// counters reset, a far clip of 200, and four image effects disabled. Those four components
    /// must be on this object, or the matching line throws.
    /// </summary>
    public void PCMtoFraco()
    {
        QualitySettings.shadowDistance = 0f;
        MEPAI_Traffic_System_Controller.MatarTodosCarros();
        MEPAI_Traffic_System_Controller.maxCars = 10;
        MEPAI_Traffic_System_Controller.currentCars = 0;
        MEPAI_Traffic_System_Controller.maxPeds = 10;
        MEPAI_Traffic_System_Controller.currentPeds = 0;
        MEPAI_Traffic_System_Controller.MatarTodosCarros();

        cameraAtual.farClipPlane = 200;

        GetComponent<Bloom>().enabled = false;
        GetComponent<ScreenSpaceAmbientOcclusion>().enabled = false;
        GetComponent<Tonemapping>().enabled = false;
        GetComponent<Antialiasing>().enabled = false;
    }

    /// <summary>
    /// Soft shadows when usarSombras is set, none otherwise; the try covers a sun light that
    /// DiaOuNoite already destroyed.
    /// </summary>
    public void AplicaSombras()
    {
        try
        {
            if (MEPCONTROL.usarSombras)
            {
                lampadaSol.shadows = LightShadows.Soft;
            }
            else
            {
                lampadaSol.shadows = LightShadows.None;
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Toggles shadows and copies the new value into the night-shadow flag before reapplying it to
    /// the sun.
    /// </summary>
    public void AlteraQualidadeSombras()
    {
        MEPCONTROL.usarSombras = !MEPCONTROL.usarSombras;
        MEPCONTROL.usarSombrasDeNoite = MEPCONTROL.usarSombras;
        this.AplicaSombras();
    }


    //Main config functions
    public static bool usarSombrasDeNoite = false;

    /// <summary>
    /// Switches between build indices 0 and 1; from any index other than 0 it loads 0.
    /// </summary>
    public void AlternaLevel()
    {
        if (Application.loadedLevel == 0)
        {
            Application.LoadLevel(1);
        }
        else
        {
            Application.LoadLevel(0);
        }
    }

    public void SairDoJogo()
    {
        Application.Quit();
    }

    public void MostraStatus(string msgPraMostrar, float qtTempoPraMostrar = 10f)
    {
    }



    /// <summary>
    /// Clears the singleton so a stale reference is not kept and restores the fullscreen resolution
    /// captured in Awake.
    /// </summary>
    void OnDestroy()
    {//pra nao bugar o singleton
		instance = null;
        Screen.SetResolution(MEPCONTROL.resolucaoInicialW, MEPCONTROL.resolucaoInicialH, true);

    }

    void Awake()
    {
        // A later instance's Awake replaces this reference.
        instance = this;


        // Needs a camera tagged MainCamera to exist; without one this line throws and the rest of
        // Awake does not run.
        transformCamera = Camera.main.transform;

		MEPCONTROL.mostrarAvisoRecursoDeColaborador = false;
        gameObject.AddComponent<carregaAnuncioAwake>();
		gerarModCodificadoC1 = System.IO.File.Exists(ProtonPaths.pastaMods + "/genc1.txt");
		if (gerarModCodificadoC1) {
			Debug.Log ("Gerar MOD TIPO C1: SIM!");
		}
		gerarModCodificadoC2 = System.IO.File.Exists(ProtonPaths.pastaMods + "/gencedoisss");
		if (gerarModCodificadoC2) {
			Debug.Log ("Gerar MOD TIPO C2: SIM!");
		}

		// Starts with dry asphalt on every load.
		MEPCONTROL.molharAsfalto = false;
        cameraAtual = GetComponent<Camera>();

        
        // Near clip plane comes from prefs with 0.3 as default.
        cameraAtual.nearClipPlane = CyveviaPrefs.GetFloat("camera_near_clip_plane", 0.3f);
        
		// Pattern used throughout: the stored int must equal 1 for true, any other value reads as
		// false, and the second argument is the default when the key is absent.
		otimizarLuzesDistantes = CyveviaPrefs.GetInt ("otimizarLuzesDistantes", 1) == 1 ? true : false;
		MEPCONTROL.temColisao = CyveviaPrefs.GetInt ("temColisao", 0) == 1 ? true : false;
		MEPAI_Traffic_System_Controller.collisionsActivated = MEPCONTROL.temColisao;
		// Example: a stored 30 becomes 50; a stored 2000 becomes 1000 unless advanced configs are
		// shown.
		distanciaVisivel = CyveviaPrefs.GetInt ("distanciaVisivel", 150);
		if (distanciaVisivel <= 50) {
			distanciaVisivel = 50;
		}
        if (!CYVEVIACanvasStart.mostrarConfigsAvancadas && distanciaVisivel > 1000)
        {
            distanciaVisivel = 1000;
        }
        cameraAtual.farClipPlane = distanciaVisivel;

        MEPCONTROL.tipoAntiAliasing = CyveviaPrefs.GetInt ("tipoAntiAliasing", 1);

		try {
			// GetComponent returns null rather than throwing, so scriptSleek can still be null;
			// AplicaEfeitosCamera's Sleek case then throws, which the try around its call absorbs.
			scriptSleek = cameraAtual.gameObject.GetComponent<SleekRenderPostProcess> ();
		} catch {
		}

		// The int is cast straight to the enum, so a number with no member stays as an unnamed
		// value.
		MEPCONTROL.usarEfeitos = (tiposEfeios)CyveviaPrefs.GetInt ("usarEfeitos", 0);
		if (usarEfeitos == tiposEfeios.PostProcessingV2) {
			usarEfeitos = tiposEfeios.Sleek;
		}

		MEPCONTROL.modoNoiteSimples = (tiposmodoNoiteSimples)CyveviaPrefs.GetInt ("modoNoiteSimples", 0);
        // Keeps the per-frame flag in step with the stored mode before Start calls DiaOuNoite.
        MEPCONTROL.usarNoiteSimplesDinamica = MEPCONTROL.modoNoiteSimples == tiposmodoNoiteSimples.Dinamica;

        MEPCONTROL.usarAmplifyBloom = CyveviaPrefs.GetInt ("usarAmpBloom", 0) == 1 ? true : false;


		//temporariamente desativar pois nao ta suportado nesta versao:
		if (usarEfeitos == tiposEfeios.Sleek) {//desativar
			MEPCONTROL.usarAmplifyBloom = false;
		}
		usarAmplifyBloom = false;
		//fim desativar versao sem suporte

		if (MEPCONTROL.usarAmplifyBloom) {
			aBloomThresholdDia = CyveviaPrefs.GetFloat ("abloom_threshold_day", 0.75f);
			aBloomThresholdNoite = CyveviaPrefs.GetFloat ("abloom_threshold_night", 0.52f);
		}
		MEPCONTROL.usarAO = CyveviaPrefs.GetInt ("usarAO", 0) == 1 ? true : false;
		MEPCONTROL.usarSomAmbiente = CyveviaPrefs.GetInt ("somAmbiente", 1) == 1 ? true : false;
		MEPCONTROL.otimizarEspelhos = true;
		MEPCONTROL.espelhosMaisQualidade = CyveviaPrefs.GetInt ("espelhosMaisQualidade", 0) == 1 ? true : false;
		MEPCONTROL.usarReflexos = CyveviaPrefs.GetInt("usarReflexos", 0) == 1 ? true : false;
        MEPCONTROL.usarSombras = CyveviaPrefs.GetInt("usarSombras", 0) == 1 ? true : false;
		// Night shadows are only read from prefs when shadows are enabled; otherwise they are
		// forced off.
		if (usarSombras) {
			MEPCONTROL.usarSombrasDeNoite = CyveviaPrefs.GetInt ("usarSombrasDeNoite", 0) == 1 ? true : false;
		} else {
			usarSombrasDeNoite = false;
		}

		MEPCONTROL.usarPessoasParadasCenario = CyveviaPrefs.GetInt ("usarPessoasParadasCenario", 0) == 1 ? true : false;

        usarAntialiasing = CyveviaPrefs.GetInt ("usarAntialiasing", 0) == 1 ? true : false;

        MEPCONTROL.usarXFrameAccelerator = CyveviaPrefs.GetInt("usarXFrameAccelerator", 0) == 1 ? true : false;
        MEPCONTROL.usarFog = CyveviaPrefs.GetInt("usarFog", 0) == 1 ? true : false;
        MEPCONTROL.EhNoite = CyveviaPrefs.GetInt("jogarANoite", 0) == 1 ? true : false;
        MEPCONTROL.usarArvores3D = CyveviaPrefs.GetInt("arvores3D", 0) == 1 ? true : false;
        MEPCONTROL.usarNuvensBonitas = CyveviaPrefs.GetInt("usarNuvensBonitas", 0) == 1 ? true : false;

        MEPCONTROL.usarCobrador = CyveviaPrefs.GetInt("usarCobrador", 0) == 1 ? true : false;
        MEPCONTROL.usarPlacas = CyveviaPrefs.GetInt("usarPlacas", 0) == 1 ? true : false;


        userQuerGPS = CyveviaPrefs.GetInt("usarGPS", 1) == 1 ? true : false;

		MEPCONTROL.usarParticulasJogador = CyveviaPrefs.GetInt ("particulasJogador", 1) == 1 ? true : false;
		// Scenery particles always follow the player-particle setting.
		MEPCONTROL.usarParticulasCenario = usarParticulasJogador;

		MEPCONTROL.usarSomCarros = CyveviaPrefs.GetInt ("somCarros", 1) == 1 ? true : false;
		MEPCONTROL.girarCamComOVolante = CyveviaPrefs.GetInt ("girarCameraComVolante", 0) == 1 ? true : false;

		MEPCONTROL.entryPointEscolhido = CyveviaPrefs.GetString ("entrypoint", "");
		MEPCONTROL.usarRuasMolhadasNaChuva = CyveviaPrefs.GetInt ("usarRuasMolhadasNaChuva", 0) == 1 ? true : false;

		MEPCONTROL.soEntrarComLetreiroCerto = false;
		MEPCONTROL.usarGuardaChuva = CyveviaPrefs.GetInt ("usarGuardaChuva", 0) == 1 ? true : false;
        MEPCONTROL.usarPessoasNoCenario = true;

		MEPCONTROL.configAICarros = (TiposAICarros)CyveviaPrefs.GetInt ("configAICarros", 0);
		MEPCONTROL.configAIBuses = (TiposAIBuses)CyveviaPrefs.GetInt ("configAIBuses", 0);
		
		if (MEPCONTROL.configAICarros == TiposAICarros.High) {
			configAICarros = TiposAICarros.Mid;
		}
		if (MEPCONTROL.configAIBuses == TiposAIBuses.High) {
			configAIBuses = TiposAIBuses.Mid;
		}
		MEPCONTROL.jogarTempoLocal = false;

		MEPCONTROL.usarBusLite = CyveviaPrefs.GetInt ("otimizarF1", 1) == 1 ? true : false;
		MEPCONTROL.usarBusManual = CyveviaPrefs.GetInt ("usarCambioManual", 0) == 1 ? true : false;



		// Coach profile always uses the automatic mode; the stored preference is only read
		// otherwise.
		if(ehRodoviario){//APENAS AUTO PRA RODOVIARIO
			MEPCONTROL.usarVPPAutomatico = true;
		}else{
			MEPCONTROL.usarVPPAutomatico = CyveviaPrefs.GetInt ("usarVPPAutomatico", 1) == 1 ? true : false;
		}

		MEPCONTROL.usarESC = CyveviaPrefs.GetInt ("usarESC", 1) == 1 ? true : false;
		MEPCONTROL.usarASR = CyveviaPrefs.GetInt ("usarASR", 1) == 1 ? true : false;
		MEPCONTROL.usarTCS = CyveviaPrefs.GetInt ("usarTCS", 1) == 1 ? true : false;
		MEPCONTROL.usarABS = CyveviaPrefs.GetInt ("usarABS", 1) == 1 ? true : false;

		MEPCONTROL.usarSteeringHelp = CyveviaPrefs.GetInt ("usarSteeringHelp", 1) == 1 ? true : false;
		MEPCONTROL.usarEmbreagem = CyveviaPrefs.GetInt ("usarEmbreagem", 0) == 1 ? true : false;
		MEPCONTROL.suavizarAceleracao = CyveviaPrefs.GetInt ("suavizarAceleracao", 1) == 1 ? true : false;
		MEPCONTROL.iniciarComBusLigadoEngatado = true;

        MEPCONTROL.multiplicadorFreioVolante = CyveviaPrefs.GetFloat ("multiplicadorFreioVolante", MEPCONTROL.multiplicadorFreioVolante);
		if (MEPCONTROL.multiplicadorFreioVolante >= 1) {
			multiplicadorFreioVolanteAtivado = true;
		} else {
			multiplicadorFreioVolanteAtivado = false;
		}
		
		MEPCONTROL.mostrarInfo = CyveviaPrefs.GetInt ("mostrarFPS", 0) == 1 ? true : false;

		// Stored as a whole percentage and converted to a 0..1 fraction, e.g. 100 becomes 1.0.
		MEPCONTROL.porcentagemPassageiros = (float)(CyveviaPrefs.GetInt ("porcentagemPassageiros", 100)) * 0.01f;

		int tmpTipoAmbiente = CyveviaPrefs.GetInt ("tipoAmbiente", 0);
		switch(tmpTipoAmbiente){
			case 0://simples sem enviro
			MEPCONTROL.tipoAmbiente = TipoDataHoraClima.SimplesStaticSkybox;
			break;
			case 1://enviro com mais pesado pro cel
			MEPCONTROL.tipoAmbiente = TipoDataHoraClima.EnviroSemLuzReal;
			break;
			case 2://enviro com ate 20 luzes por carro :O
			MEPCONTROL.tipoAmbiente = TipoDataHoraClima.EnviroSemLuzReal;
			break;
		}

		tipoAmbiente = TipoDataHoraClima.SimplesStaticSkybox;


		// The light bus lighting is used whenever real lights are not.
		usarLuzLeveNoBusao = !MEPCONTROL.TemLuzReal ();
		if (MEPCONTROL.TemLuzReal ()) {//a opcao de ligar/desligar luzes da rua só tem se enviro estiver habilitado
			MEPCONTROL.usarLuzesSemaforos = CyveviaPrefs.GetInt ("usarLuzesSemaforos", 1) == 1 ? true : false; 
		}
		usarReflexosSSR = false;



		if (usarReflexos && MEPCONTROL.TemLuzReal () && MEPCONTROL.TahUsandoEfeitos ()) {
			usarReflexosSSR = false;
		}

		// The rain pref sets both the user's wish and the current rain state.
		MEPCONTROL.userQuerChuva = CyveviaPrefs.GetInt ("tahChovendo", 0) == 1 ? true : false;
		MEPCONTROL.TahChovendo = MEPCONTROL.userQuerChuva;

		MEPCONTROL.TipoChuva = 1;

		// These are the indices that the TrocaCeuAgora methods persist, so the last chosen sky is
		// restored.
		MEPCONTROL.indexCeu  = CyveviaPrefs.GetInt ("indexCeu", 0);
		MEPCONTROL.indexCeuNoite = CyveviaPrefs.GetInt ("indexCeuNoite", 0);
		MEPCONTROL.indexCeuChuva = CyveviaPrefs.GetInt ("indexCeuChuva", 0);

        usarCorAmbienteBaseadaNoCeu = CyveviaPrefs.GetInt("graficosMaisSimples", 1) == 0;

        // Deferred lighting is only considered with real lights and when permitted; every other
        // case uses forward rendering.
        if (MEPCONTROL.TemLuzReal ()) {
			if (MEPCONTROL.permitirDeferred) {
				cameraAtual.renderingPath = RenderingPath.DeferredLighting;
			} else {
				cameraAtual.renderingPath = RenderingPath.Forward;
			}
		} else {
			cameraAtual.renderingPath = RenderingPath.Forward;
		}

        // Street lights and terrain options are only set here on non-tiled maps; the catch covers
        // a missing CyveviaMobileControls instance.
        if (!EhMapaContinuo())
        {
            MEPCONTROL.AtualizaLuzesDaRua();

            try
            {
                CyveviaMobileControls.instance.AplicaOpTerrenosAtuais();
            }
            catch
            {
                //not gonna fix this
            }
        }

		// Recorded before any resolution change below so it holds the native size.
		if (MEPCONTROL.resolucaoInicialW == 0) {
			MEPCONTROL.resolucaoInicialW = Screen.currentResolution.width;
			MEPCONTROL.resolucaoInicialH = Screen.currentResolution.height;
		}



		// Options scale the native size; with 1920x1080, option 1 gives 1476x830 (division by 1.3,
		// truncated), option 2 gives 960x540 and option 3 gives 480x270. Options 1 to 3 are
		// skipped with XFrame on; other stored values leave the resolution unchanged.
		switch (CyveviaPrefs.GetInt ("resolucao", 0)) {
		case 0:
			Screen.SetResolution (MEPCONTROL.resolucaoInicialW, MEPCONTROL.resolucaoInicialH, true);
			break;//Full Screen
		case 1:
				if (!MEPCONTROL.usarXFrameAccelerator) {
					Screen.SetResolution ((int)(MEPCONTROL.resolucaoInicialW / 1.3f), (int)(MEPCONTROL.resolucaoInicialH / 1.3f), true);//Full Screen
				}
			break;
		case 2:
				if (!MEPCONTROL.usarXFrameAccelerator) {
					Screen.SetResolution (MEPCONTROL.resolucaoInicialW / 2, MEPCONTROL.resolucaoInicialH / 2, true);//Full Screen
				}
			break;
		case 3:
				if (!MEPCONTROL.usarXFrameAccelerator) {
					Screen.SetResolution (MEPCONTROL.resolucaoInicialW / 4, MEPCONTROL.resolucaoInicialH / 4, true);//Full Screen
				}
			break;
		}
		string nomeDoMapaAtual;


        nomeDoMapaAtual = CyveviaPrefs.GetString ("mapa", "Aricanduva");




		MEPCONTROL.usarSkinsDoMapa = CyveviaPrefs.GetInt ("usarSkinsDoMapa", 1) == 1 ? true : false;

        MEPCONTROL.usarModsDeSkinsNoTrafego = CyveviaPrefs.GetInt ("usarModsDeSkinsNoTrafego", 1) == 1 ? true : false;






        //carrega trens
        try {
			// Trains come from the map's "AITrains" resource; the inner catch covers a missing
			// resource, since Instantiate throws on null.
			if (CyveviaPrefs.GetInt ("usarTrensDoMapa", 0) == 1) {
				Debug.LogError ("Carregando trens do mapa...");
				try {
					GameObject obNovoTrains = (GameObject)Instantiate (Resources.Load ("objsMapas/" + nomeDoMapaAtual + "/AITrains"));
				} catch {
				}
			}
		} catch {
		}




		//carrega skins
		try {
			// Instantiates the map's AI traffic prefab matching the configured level; Custom only
			// logs an error and creates nothing.
			switch(MEPCONTROL.configAICarros){
				case TiposAICarros.Low://auto de baixa pra BOMBA - 03/10/2017
				GameObject obNovoVCLow = (GameObject)Instantiate (Resources.Load ("objsMapas/" + nomeDoMapaAtual + "/AIVehicles_low"));
                    break;
                case TiposAICarros.Mid:
				GameObject obNovoVCMid = (GameObject)Instantiate (Resources.Load ("objsMapas/" + nomeDoMapaAtual + "/AIVehicles_mid"));
                break;
				case TiposAICarros.High:
				GameObject obNovoVCHigh = (GameObject)Instantiate (Resources.Load ("objsMapas/" + nomeDoMapaAtual + "/AIVehicles_high"));
                break;
				case TiposAICarros.Custom:
				Debug.LogError ("NAO IMPLEMENTADO CUSTOM AI CARROS AINDA");
				break;
			}
		} catch {
		}

		try {
			// Instantiates the AI bus prefab for the configured level and, when map skins are
			// enabled, loads the matching skins scene additively.
			switch(configAIBuses){
				case TiposAIBuses.Low:
				GameObject obNovoAILow = (GameObject)Instantiate (Resources.Load ("objsMapas/" + nomeDoMapaAtual + "/AIBuses_low"));

                if (usarSkinsDoMapa)
                {
                    SceneManager.LoadScene(nomeDoMapaAtual + "_skins_low", LoadSceneMode.Additive);
                }

				break;
				case TiposAIBuses.Mid:
				GameObject obNovoAIMid = (GameObject)Instantiate (Resources.Load ("objsMapas/" + nomeDoMapaAtual + "/AIBuses_mid"));

                if (usarSkinsDoMapa)
                {
                    SceneManager.LoadScene(nomeDoMapaAtual + "_skins_mid", LoadSceneMode.Additive);
                }

                break;
				case TiposAIBuses.High:
				GameObject obNovoAIHigh = (GameObject)Instantiate (Resources.Load ("objsMapas/" + nomeDoMapaAtual + "/AIBuses_high"));

                if (usarSkinsDoMapa)
                {
                    SceneManager.LoadScene(nomeDoMapaAtual + "_skins_high", LoadSceneMode.Additive);
                }

                break;
				case TiposAIBuses.Custom:
				Debug.LogError ("NAO IMPLEMENTADO CUSTOM AI BUSES AINDA");
				break;
			}
		} catch {
		}

		try{
			// The map's ads scene is always loaded additively.
			SceneManager.LoadScene(nomeDoMapaAtual + "_ads_low", LoadSceneMode.Additive);
		}catch{
		}
		try{
			// Umbrella pool scene only loads when umbrellas are enabled and it is raining at load
			// time.
			if (MEPCONTROL.usarGuardaChuva && MEPCONTROL.TahChovendo) {
					SceneManager.LoadScene("pool_umbrellas_low", LoadSceneMode.Additive);
				}
		}catch{
		}

		try{
			// Each step has its own try so a failure in one does not stop the steps after it.
			AplicaEfeitosCamera ();
		}catch{
		}

		try{
			AtivaXFrameAccelerator();
		}catch{
		}

		MEPCONTROL.usarPontosNaDireitaEmCorredores = CyveviaPrefs.GetInt("usarPontosDireita", 0) == 1? true : false;
        // Integrated Intel GPU mode depends only on a marker file in the mods folder.
        MEPCONTROL.gpusIntelIntegradas = System.IO.File.Exists(ProtonPaths.pastaMods + "/intelgpu.txt");
		if (gpusIntelIntegradas) {
			Debug.LogError ("gpusIntelIntegradas: sim");
		}

	}

	/// <summary>
	/// With XFrame enabled, turns MSAA off and adds an XFrameManager using adaptive downsampling:
	/// 25 target FPS, half-resolution downsampling for moving and still camera, antialias 2,
	/// shadows and pixel lights left unmanaged. Each call adds another component.
	/// </summary>
	private void AtivaXFrameAccelerator(){
		if (usarXFrameAccelerator) {
			cameraAtual.allowMSAA = false;
			try{
				XFrameEffect.XFrameManager xf = cameraAtual.gameObject.AddComponent<XFrameEffect.XFrameManager>();
				xf.method = XFrameEffect.XFRAME_DOWNSAMPLING_METHOD.AdaptativeDownsampling;
				xf.targetFPS = 25;
				xf.downsampling = 0.5f;
				xf.staticCameraDownsampling = 0.5f;
				xf.manageShadows = false;
				xf.reducePixelLights = false;
				xf.antialias = 2;
			}catch{
			}
		}
	}

	/// <summary>
	/// HDR is only used with real lights, which also forces MSAA off; otherwise MSAA follows
	/// usarAntialiasing. Fog is always turned off. An effects value outside the two cases leaves
	/// the Sleek component as it was.
	/// </summary>
	private void AplicaEfeitosCamera(){
		if (TemLuzReal()) {
			cameraAtual.allowHDR = true;
			cameraAtual.allowMSAA = false;//vai usar o FXAA pra esse fim
		} else {
			cameraAtual.allowHDR = false;
			cameraAtual.allowMSAA = this.usarAntialiasing;
		}

		RenderSettings.fog = false;

		switch (usarEfeitos){
			case tiposEfeios.Nenhum:
				try{
					scriptSleek.enabled = false;
				}catch{
				}
			break;
			case tiposEfeios.Sleek:
					scriptSleek.enabled = true;
				break;
		}


	}

	//------ LAMPADAS

	public static void DestroiLampadasFakes(){
		// FindGameObjectsWithTag throws if the tag is not defined in the project; callers wrap
		// these calls in try.
		GameObject[] lampadas = GameObject.FindGameObjectsWithTag (strNightlights);
		for (int i = 0; i < lampadas.Length; i += 1) {
			try{
				Destroy(lampadas [i]);
			}catch{
			}
		}
	}

	/// <summary>
	/// Same as DestroiLampadasFakes but for the real-light tag.
	/// </summary>
	public static void DestroiLampadasReais(){
		GameObject[] lampadas = GameObject.FindGameObjectsWithTag (strNightlightsRealLights);
		for (int i = 0; i < lampadas.Length; i += 1) {
			try{
				Destroy(lampadas [i]);
			}catch{
			}
		}
	}

	public static void AtualizaLuzesDaRuaEmTempoReal(bool ehPraAtivar){
	}

	public const string strNightlights = "Nightlights";
	public const string strNightlightsRealLights = "RealNightlights";

	/// <summary>
	/// Keeps one kind of street light: real lights remove the fake ones, otherwise the real ones
	/// are removed.
	/// </summary>
	public static void AtualizaLuzesDaRua(){



		try{
			if (TemLuzReal ()) {
				DestroiLampadasFakes ();
			} else {
				DestroiLampadasReais ();
			}
		}catch{
		}


		try{
			// Resources.FindObjectsOfTypeAll also returns inactive objects and loaded assets, not
			// only active scene objects. A Light is added only when none exists, so repeated calls
			// add no duplicates.
			if (usarLuzesSemaforos) {
				//objetos luzes verde e vermelho do semaforo:
				//Gameobjects fVerde e fVermelho
				GameObject[] objetos = (GameObject[])Resources.FindObjectsOfTypeAll (typeof(GameObject));
				foreach (GameObject gm in objetos){
					try{
						if (gm.name.Contains (MEPCONTROL.strSVermelho)) {
							if (gm.GetComponent<Light> () == null) {
								gm.AddComponent<Light> ().color = Color.red;
							}
						}else if (gm.name.Contains(MEPCONTROL.strSVerde)) {
							if (gm.GetComponent<Light> () == null) {
								gm.AddComponent<Light> ().color = Color.green;
							}
						}else if (gm.name.Contains (MEPCONTROL.strSAmarelo)) {
							if (gm.GetComponent<Light> () == null) {
								gm.AddComponent<Light> ().color = Color.yellow;
							}
						}
					}catch{
					}
				}
			}
		}catch{
		}


	}


	/// <summary>
	/// Defaults to true; Start only schedules the clock updates when it is set, and each update
	/// checks it again.
	/// </summary>
	bool animarRelogiosDeRua = true;

}
