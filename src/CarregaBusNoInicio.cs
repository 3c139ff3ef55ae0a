/*
 * Loads the player's bus when the scene starts, and again on a reload key, then wires it to the
 * camera, mobile controls and floating origin and places it at an entry point. Start reads the
 * load mode from prefs, shows the loading screen and starts CarregaBusAgora. That coroutine waits
 * for the tiled map, builds the bus name from prefs and flags, and loads the bus as an additive
 * scene or through CarregaModBusV1. It then connects components and finally hides the loading
 * screen. The static tipoDeModACarregar and entryPointPraPosicionar are shared state, and
 * OnDisable clears the entry point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Cyvevia;

public class CarregaBusNoInicio : MonoBehaviour
{

	/// <summary>
	/// Final bus name after the lite and manual suffixes; in viaScene mode it is both the scene
	/// name and the name of the bus root object.
	/// </summary>
	private string strBusPraCarregar;
	private string strEntryPointPraUsar;

	public CyveviaMobileControls mobileControls;
	public FPSDisplayNovo fpsScript;

	public GameObject busJogavel;

	/// <summary>
	/// When GerenciaTiles.loadSaveGame is true the coroutine does not assign this, so whatever it
	/// already holds is used, falling back to DEFAULT only if it is null.
	/// </summary>
	public static Transform entryPointPraPosicionar;

	private MouseOrbitCSHARP scriptMouseOrbit;

	/// <summary>
	/// GetComponentsInChildren includes inactive children and the Entrypoints object itself;
	/// returns the first transform whose name matches, or null.
	/// </summary>
	private Transform PegaEntrypointFilho(string name)
	{
		var objTodos = GameObject.Find("Entrypoints");

		Component[] listaEntrypoints = objTodos.GetComponentsInChildren(typeof(Transform), true);

		foreach (Transform ent in listaEntrypoints)
		{
			if (ent.gameObject.name == name)
			{
				return ent;
			}
		}
		return null;
	}

	void InstanciaChuvaAgora(bool instanciarParticulasDaChuva){

		if(instanciarParticulasDaChuva){
			
			// Any failure to load or instantiate the rain prefab is swallowed, so the bus load
			// continues without rain.
			try{
				if(MEPCONTROL.usarChuvaPesada){
					Instantiate (Resources.Load ("objChuvaPesada",typeof(GameObject)));
				}else{
					Instantiate (Resources.Load ("objChuvaLeve",typeof(GameObject)));
				}
			}catch{
				
			}
		}
	}

	public void InstanciaEnviroSky(){

		// UsarEnviro is evaluated first, and the rain prefab is created only when it returns false
		// and it is raining.
		if(!MEPCONTROL.UsarEnviro() && MEPCONTROL.TahChovendo){
			InstanciaChuvaAgora (true);
		}


	}

	public IEnumerator CarregaBusAgora()
	{
		if(MEPCONTROL.EhMapaContinuo()){
			while(!GerenciaTiles.jaCarregouCenaInicial){//evitando carregar antes do mapa dentro do jogo
				yield return new WaitForSeconds (0.3f);
			}	
		}

		// Suffix example: "t14" with usarBusLite becomes "t14lite"; "Mi2M" always becomes
		// "Mi2Mlite"; with usarBusManual, a name such as "xyz" that is not in the list below
		// becomes "xyzmanual".
		strBusPraCarregar = CyveviaPrefs.GetString ("bus", "pbc");
		if(!MEPCONTROL.ehRodoviario){
			if (strBusPraCarregar.Equals ("Mond08") || strBusPraCarregar.Equals ("tgv") || strBusPraCarregar.Equals ("t14")) {
				if(MEPCONTROL.usarBusLite){
					strBusPraCarregar = strBusPraCarregar + "lite";	
				}
			}
			if(strBusPraCarregar.Equals ("Mi2M")){
				strBusPraCarregar = strBusPraCarregar + "lite";	
			}
			if (MEPCONTROL.usarBusManual) {//SEMPRE CARREGAR O MANUAL
				if (!strBusPraCarregar.Equals ("TesteTrem") && !strBusPraCarregar.Equals ("Mond08") && !strBusPraCarregar.Equals ("Mond08lite") 
					&& !strBusPraCarregar.Equals ("tgv") && !strBusPraCarregar.Equals ("tgvlite") && !strBusPraCarregar.Equals ("senmidi") 
					&& !strBusPraCarregar.Equals ("invisbus_test")
					&& !strBusPraCarregar.Equals ("Mi2Mlite")
					&& !strBusPraCarregar.Equals ("Mi2M")
					&& !strBusPraCarregar.Equals ("MiBRTS")
					&& !strBusPraCarregar.Equals ("MiBRTSlite")
					&& !strBusPraCarregar.Equals ("vip14p")
					&& !strBusPraCarregar.Equals ("vip12p") && !strBusPraCarregar.Equals ("pbc") && !strBusPraCarregar.Equals ("t14")
					&& !strBusPraCarregar.Equals ("pbclite") && !strBusPraCarregar.Equals ("t14lite") && !strBusPraCarregar.Equals ("vip4")
					&& !strBusPraCarregar.Equals ("PAR1200")) {
					strBusPraCarregar = strBusPraCarregar + "manual";
				}
			}	
		}
		strEntryPointPraUsar = CyveviaPrefs.GetString ("entrypoint", "DEFAULT");
		// viaResourcesFolder loads nothing, so busJogavel keeps whatever it already references.
		switch (tipoDeModACarregar) {//0 é carregar do (resources) mod externo, 1 é bus da scene, 2 é o do mod V1
		case tipoDeModBus.viaResourcesFolder:
			CyveviaMobileControls.instance.DesativaMsgDeTeste ();

			break;
		case tipoDeModBus.viaScene:
			// Additive mode keeps the map loaded, and the Find below requires the bus root to have
			// the same name as its scene.
			var asyncLoadLevel = SceneManager.LoadSceneAsync (strBusPraCarregar, LoadSceneMode.Additive);
			yield return asyncLoadLevel;
			busJogavel = GameObject.Find (strBusPraCarregar);

			CyveviaMobileControls.instance.DesativaMsgDeTeste ();
			break;
		case tipoDeModBus.viaModV1:
			try{
				// Wrapped separately so that a failure here does not abort the mod bus load.
				try{
					if(CyveviaPrefs.GetInt("carregarConsoleDebug",0)==1){
						(Instantiate (Resources.Load ("IngameDebugConsole")) as GameObject).GetComponent<IngameDebugConsole.DebugLogManager>();
					}

				}catch{
				}
				// The holder object is only needed for the LoadBusModV1 call and is destroyed
				// afterwards; the "valida" object is left in the scene.
				GameObject novoObj = new GameObject();	
				CarregaModBusV1 scriptCarregaBusV1 = novoObj.AddComponent<CarregaModBusV1> () ;	

				ModBanV1 scriptModBlack = new GameObject("valida").AddComponent<ModBanV1> () ;//script do mod black
				scriptCarregaBusV1.scriptModBan = scriptModBlack;

				busJogavel = scriptCarregaBusV1.LoadBusModV1(CyveviaPrefs.GetString("onibusDaPasta","zzz"),CyveviaPrefs.GetString("skinDoMod","zzz"));

				Destroy (novoObj);
			}catch(System.Exception e){
				Debug.LogException(e, this);
			}
			break;
		}
		// Only a log: with no bus, busJogavel.transform throws, the outer catch handles it, and
		// the waits and loading-screen teardown after it still run.
		if (busJogavel == null) {
			Debug.LogError ("ERRO GRAVE AO CARREGAR O MOD!");
		}

		try{
		scriptMouseOrbit = Camera.main.GetComponent<MouseOrbitCSHARP> ();
		scriptMouseOrbit.Target=busJogavel.transform;
		scriptMouseOrbit.PosicaoCamF1 = GameObject.Find ("CamPos/CabecaMotorista/containerCamF1/Motorista").transform;
		scriptMouseOrbit.PosicaoCamF2 = GameObject.Find ("CamPos/Tras").transform;

			var scriptControles = busJogavel.GetComponent<Cyvevia.CYVEVIAControlesBus> ();
			scriptControles.scriptMobileControls = mobileControls;
			FPSDisplayNovo.ctrlBus = scriptControles;
			FPSDisplayNovo.temCtrlBus = true;
			scriptMouseOrbit.scriptCyveviaControlesBus = scriptControles;
			try{
				FloatingOrigin FLO = FindObjectOfType(typeof(FloatingOrigin)) as FloatingOrigin;
				if(FLO)
				{FLO.scriptJogador = scriptControles;}
			}catch{ }
			
			try{
				// meshF1 and meshCompleto are handed to the camera only when otimizarF1 is 1 and
				// retrovisorMeio is 0; otherwise meshF1 is destroyed. Any exception clears both
				// references.
				bool meioSelecionado = CyveviaPrefs.GetInt("retrovisorMeio",0)==0;//precisa disso senao na cam f1 o retrovisor do meio fica furado e n sei se tem no 3d transparente..
				if(CyveviaPrefs.GetInt("otimizarF1",1)==1 && meioSelecionado){
					scriptMouseOrbit.objBusaoCamF1 = GameObject.Find("meshF1");
					scriptMouseOrbit.objBusaoCamCompleto = GameObject.Find ("meshCompleto");
				}else{ Destroy(GameObject.Find ("meshF1"));}
			}catch{ scriptMouseOrbit.objBusaoCamF1=null; scriptMouseOrbit.objBusaoCamCompleto=null;}

			mobileControls.busaoJogador = busJogavel;
			mobileControls.scriptMouseOrbit = scriptMouseOrbit;
			mobileControls.scriptControlesBus = scriptControles;
			mobileControls.scriptPortas = busJogavel.GetComponent<CYVEVIACtrlPortasPeds> ();
			mobileControls.ehCambioManual = scriptControles.ehCambioManual;
			mobileControls.AtualizaCambios ();
			// A manual gearbox also needs the VPStandardInputCyvevia input component on the bus.
			if(scriptControles.ehCambioManual){
				mobileControls.scriptInputVPP = busJogavel.GetComponent<VPStandardInputCyvevia> ();
			}

			try{
				// Takes the first object tagged Motorista; if there is none, the index exception
				// is swallowed.
				mobileControls.objMotoristaJogador = GameObject.FindGameObjectsWithTag("Motorista")[0];
			}catch{}
			try{mobileControls.MostraEscondeBotoesDasPortas ();}catch{}

			scriptMouseOrbit.CameraF3 ();
		
		if(busJogavel){

			//pos inicial
			if(!GerenciaTiles.loadSaveGame){

				// Continuous maps search every loaded scene by name; a standard scene searches
				// only under Entrypoints.
				if(MEPCONTROL.EhMapaContinuo()){
					GameObject objEntryPoint = GameObject.Find(strEntryPointPraUsar);
					entryPointPraPosicionar = objEntryPoint ? objEntryPoint.transform : null;
				}else{//cena padrão
					entryPointPraPosicionar = PegaEntrypointFilho(strEntryPointPraUsar);
				}
			}

			// A missing or unknown entry point falls back to the child named DEFAULT.
			if(entryPointPraPosicionar==null){
				entryPointPraPosicionar = PegaEntrypointFilho ("DEFAULT");
			}
				
			if(entryPointPraPosicionar!=null){
					Camera.main.GetComponent<MEPCONTROL>().entryPoint = entryPointPraPosicionar;

					entryPointPraPosicionar.gameObject.SetActive (true);
					busJogavel.transform.position = entryPointPraPosicionar.position;
					busJogavel.transform.rotation = entryPointPraPosicionar.rotation;
//				atualizar a cor do front panel e troca a letreiro/display
				CyveviaPrefs.SetInt("letreiro",-1);

				// The letreiro pref is reset before this message so the receiver reads -1;
				// SendMessage logs an error if no component handles it.
				busJogavel.SendMessage ("TrocaItinerarioAutomatico");
			
				// Only the first load in the session can create rain; a reload only calls
				// UsarEnviro, so a second rain object is not created.
				if(primeiroLoadNaSessao){
					InstanciaEnviroSky ();
				}else{
					MEPCONTROL.UsarEnviro();
				}
				Debug.Log ("OK, carregou e posicionou o bus!");
			}else{
				Debug.LogError ("Faltou o entrypoint "+strEntryPointPraUsar);
			}
		}else{
			Debug.LogError("Faltou o bus pra posicionar");
		}
	}catch(System.Exception e){
		Debug.Log ("Ops, falhou o carregamento do bus");//nao esta acontencendo, normalmente.
		Debug.LogException(e, this);
	}
		// FloatingOrigin is held until after this wait, 3 s for a save game and 1 s otherwise.
		yield return new WaitForEndOfFrame ();
			if(GerenciaTiles.loadSaveGame){
				yield return new WaitForSeconds (3f);//a leitura do mapa agora pode levar mais tempo que o load do bus em maps offline com economia grande (cidade americana por exemplo)
			}else{
				yield return new WaitForSeconds (1f);
			}
			FloatingOrigin.temQueEsperarNoComeco = false;
		try{
				if(CyveviaMobileControls.instance!=null){
					CyveviaMobileControls.instance.AtualizaVolume();//problema décadas antigo do som alto volume
				}
			}catch{}
		if(CyveviaMobileControls.instance!=null){
			CyveviaMobileControls.instance.MostraTelaEspera (false);//agora tem que desativar a tela de loading do primeiro load
		}

		if(audioDemo.instance!=null){
			try{
				audioDemo.TocaDemoAgora();
			}catch{}
		}

		if(MEPCONTROL.mostrarAvisoRecursoDeColaborador){
			// Single-mode LoadScene unloads every open scene, including the bus just placed.
			SceneManager.LoadScene ("avisoSoParaColaborador");
		}
		yield return null;
	}
	void OnDisable(){

		// Clears the static entry point so that a later load does not reuse a transform from this
		// scene.
		entryPointPraPosicionar = null;
	}

	void Start ()
	{
		if (CyveviaMobileControls.instance != null) {
			CyveviaMobileControls.instance.MostraTelaEspera (true);//ativa a tela de loading
		}
		if (CyveviaPrefs.GetInt ("somPassageirosComMotorista", 0) == 1) {
			Debug.Log ("Carregando vozes dos passageiros!");
			Instantiate (Resources.Load ("vozesPassageiros"));
		}

		Debug.LogError("Mapa usando tiles: "+MEPCONTROL.EhMapaContinuo());

		// Start selects only viaModV1 or viaScene, never viaResourcesFolder.
		if(CyveviaPrefs.GetInt("usarModBus",0)==1){
			tipoDeModACarregar = tipoDeModBus.viaModV1;
		}else{
			tipoDeModACarregar = tipoDeModBus.viaScene;
		}

		StartCoroutine (CarregaBusAgora());
	}

    public bool primeiroLoadNaSessao = true;

    void Update ()
	{
		// The reload is only allowed for V1 mod buses.
		if (MEPCONTROL.apertandoTeclaModificadoraGeral () && Input.GetKeyDown (KeyCode.Return) && tipoDeModACarregar==tipoDeModBus.viaModV1 ) {
            RecarregaBusaoAtualAgora ();
            return;
		}
	}
	void RecarregaBusaoAtualAgora(){
        primeiroLoadNaSessao = false;
        if(MEPCONTROL.apertandoShift){
            // Shift also empties the mod cache, so the reload reads the mod again.
            DicCacheMods.ClearCache();
        }
		CyveviaMobileControls.instance.ClicouFreeCameraLivre ();
        // Unparenting first keeps the camera from being destroyed along with the bus.
        Camera.main.transform.SetParent (null);
		CyveviaMobileControls.instance.DestroiTodosOsPassageirosDoBusaoAtual ();
        try{
		    // DestroyImmediate removes the old bus before the coroutine runs, so its Find calls
		    // cannot match old meshes or camera positions.
		    DestroyImmediate(CyveviaMobileControls.instance.busaoJogador, false);
        }catch{}
        StartCoroutine (CarregaBusAgora());
	}

	public enum tipoDeModBus
	{
		viaResourcesFolder,viaScene,viaModV1
	}
	/// <summary>
	/// Static, so the mode survives a scene reload and is readable without an instance.
	/// </summary>
	public static tipoDeModBus tipoDeModACarregar = tipoDeModBus.viaScene;

}
