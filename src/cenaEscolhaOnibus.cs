/*
 * Runs the bus-selection screen. Awake fills the dropdown with bus names chosen by the MEPCONTROL
 * flags and restores the option toggles from CyveviaPrefs. Start restores the last list position
 * and shows a preview, and SalvaOnibusEVaiPraSkin writes the bus and toggles back before loading a
 * skin scene. The text in textoDaListaBus, not the dropdown index, names the bus for previews and
 * saving. Update mirrors the arrow and confirm buttons on the keyboard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cenaEscolhaOnibus : MonoBehaviour {
	/// <summary>
	/// Last name read from textoDaListaBus, so ClicouPaginaArtista3D acts on the bus last previewed
	/// or saved.
	/// </summary>
	string nomeDoBus;
	public Text textoDaListaBus;
	public Dropdown listaEscolhaBus;

	public RawImage imgDoBus;

	public Toggle usarVersaoLite;
	public Toggle usarCambioManual;
	public Toggle usarEmbreagem;
	public Toggle usarPlacas;
	public Toggle usarCobrador;
	public Toggle iniciarLigado;
	public Toggle freioEstacionamento;

	public GameObject[] avisosBusoesBloqueados;
	void Awake(){
		List<string> opcoesNomeBus = new List<string>();
		// Order matters because the saved listaOnibusItem index is a position. With neither the
		// dev nor the lite flag there are 15 entries, indices 0 to 14.
		if(MEPCONTROL.ehRodoviario){
			opcoesNomeBus.Add("bus do rodoviario");
			opcoesNomeBus.Add("outro etc");
		}else{
			if(MEPCONTROL.usarOnibusDev){	
				opcoesNomeBus.Add("Mi3UDA");
				opcoesNomeBus.Add("MiBRTUDA");
				opcoesNomeBus.Add("JPickup");
			}
			if(MEPCONTROL.ehVersaoLite){
				opcoesNomeBus.Add("pbc");
				opcoesNomeBus.Add("t14");
			}else{
				opcoesNomeBus.Add("pbc");
				opcoesNomeBus.Add("t14");
				opcoesNomeBus.Add("vip4");
				opcoesNomeBus.Add("tgv");
				opcoesNomeBus.Add("MiBRTS");
				opcoesNomeBus.Add("vip14p");
				opcoesNomeBus.Add("vip12p");
				opcoesNomeBus.Add("PAR1200");
				opcoesNomeBus.Add("vip2");
				opcoesNomeBus.Add("Mi2U11");
				opcoesNomeBus.Add("t07");
				opcoesNomeBus.Add("riob58");
				opcoesNomeBus.Add("urplus");
				opcoesNomeBus.Add("Mond08");
				opcoesNomeBus.Add("Mi2M");
			}
		}
		listaEscolhaBus.AddOptions(opcoesNomeBus);

		// The second argument is the default for a key never saved, so lite mode, starting on and
		// the parking brake begin switched on.
		usarVersaoLite.isOn = (CyveviaPrefs.GetInt("otimizarF1",1) == 1);
		usarCambioManual.isOn = (CyveviaPrefs.GetInt("usarCambioManual",0) == 1);
		usarEmbreagem.isOn = (CyveviaPrefs.GetInt("usarEmbreagem",0) == 1);
		usarCobrador.isOn = (CyveviaPrefs.GetInt("usarCobrador",0) == 1);
		usarPlacas.isOn = (CyveviaPrefs.GetInt("usarPlacas",0) == 1);
		iniciarLigado.isOn = (CyveviaPrefs.GetInt("iniciarLigado",1) == 1);
		freioEstacionamento.isOn = (CyveviaPrefs.GetInt("freioEstacionamento",1) == 1);

		// The clutch toggle is forced off and hidden after loading, so a save from this screen
		// writes 0 for it.
		usarEmbreagem.isOn = false;
		usarEmbreagem.gameObject.SetActive(false);

		if(ProtonConstantes.podeUsarOnibusBloqueados() || MEPCONTROL.ehVersaoLite){
			foreach (GameObject g in avisosBusoesBloqueados){
				g.SetActive(false);
			}
		}
	}

	public void botaoPatrocinar(){
		ProtonConstantes.clicouBotaoColaborar(false);
	}

	void Start(){
		try{
			listaEscolhaBus.value = CyveviaPrefs.GetInt("listaOnibusItem",0);
		}catch{
		}
		AtualizaImagemDoBus();
		try{
			if(gAds.instance!=null)
				gAds.instance.ShowInterstitial();
		}catch{

		}
	}

	public void ClicouPaginaArtista3D(){
		// Opens an external page chosen by the last bus name. Names without a case, such as the
		// dev entries and PAR1200, open nothing.
		switch(nomeDoBus){
		case "senmidi":
			Application.OpenURL("http://modeler-a.example/");
			break;
		case "pbc":
			Application.OpenURL("https://studio-page.example/");
			break;
		case "vip4":
			Application.OpenURL("https://studio-page.example/");
			break;
		case "tgv":
			Application.OpenURL("https://studio-page.example/");
			break;
		case "MiBRTS":
			Application.OpenURL("http://modeler-b.example/");
			break;
		case "Mi2M":
			Application.OpenURL("https://studio-page.example/");
			break;
		case "vip14p":
			Application.OpenURL("http://modeler-c.example/");
			break;
		case "vip12p":
			Application.OpenURL("http://modeler-c.example/");
			break;
		case "t07":
			Application.OpenURL("http://modeler-a.example/");
			break;
		case "vip2":
			Application.OpenURL("http://modeler-c.example/");
			break;
		case "urplus":
			Application.OpenURL("http://modeler-c.example/");
			break;
		case "Mi2U11":
			Application.OpenURL("https://studio-page.example/");
			break;
		case "riob58":
			Application.OpenURL("https://modeler-d.example/");
			break;
		case "t14":
			Application.OpenURL("http://modeler-c.example/");
			break;
		case "Mond08":
			Application.OpenURL("https://studio-page.example/");
			break;
		}
	}

	/// <summary>
	/// Steps with wrap-around: with 15 options, forward at index 14 goes to 0 and back at 0 goes to
	/// 14. Otherwise the index moves by indice, and any exception resets it to 0.
	/// </summary>
	public void SetasVoltarAvancar(int indice){
		try{
			if(listaEscolhaBus.value == listaEscolhaBus.options.Count-1 && indice > 0){
				listaEscolhaBus.value = 0;
			}else if(listaEscolhaBus.value == 0 && indice < 0){
				listaEscolhaBus.value = listaEscolhaBus.options.Count-1;
			}else{
				listaEscolhaBus.value += indice;
			}
		}catch{
			listaEscolhaBus.value = 0;
		}
	}

	void Update(){
		if (Input.GetKeyUp(KeyCode.Escape)){
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
			SceneManager.LoadScene(0);
		}else if (Input.GetKeyUp(KeyCode.LeftArrow)){
			SetasVoltarAvancar(-1);
		}else if (Input.GetKeyUp(KeyCode.RightArrow)){
			SetasVoltarAvancar(1);
		}else if (Input.GetKeyUp(KeyCode.Return)){
			SalvaOnibusEVaiPraSkin();
		}
	}

	void OnDestroy(){
		try{
			// Stored as a position, so Start reapplies it to whatever list Awake builds next time.
			CyveviaPrefs.SetInt("listaOnibusItem",listaEscolhaBus.value);
		}catch{
		}
	}

	public void AtualizaImagemDoBus(){
		nomeDoBus = textoDaListaBus.text;
		string caminhoArquivoSkin = "imgsBus/"+nomeDoBus;
		
		try{
			// Resources.Load gives null when nothing matches at imgsBus/<name>, and the as-cast
			// gives null for a non-texture, so the preview is then cleared.
			imgDoBus.texture = Resources.Load(caminhoArquivoSkin) as Texture;
		}catch{
			imgDoBus.texture = null;
		}
		// Collecting and unloading after the swap lets the previous, now unreferenced preview
		// texture be released.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	public void SalvaOnibusEVaiPraSkin(){
		// Zeroing usarModBus selects the built-in bus path, unlike the mod screen, which sets it
		// to 1.
		CyveviaPrefs.SetInt("loadSaveGame",0);
		CyveviaPrefs.SetInt("usarModBus",0);
		nomeDoBus = textoDaListaBus.text;

		// An empty name keeps the previously saved bus.
		if(nomeDoBus != ""){
			CyveviaPrefs.SetString("bus",nomeDoBus);
		}
		
		if(usarVersaoLite.isOn){
			CyveviaPrefs.SetInt("otimizarF1",1);
		}else{
			CyveviaPrefs.SetInt("otimizarF1",0);
		}

		if(usarCambioManual.isOn){
			CyveviaPrefs.SetInt("usarCambioManual",1);
		}else{
			CyveviaPrefs.SetInt("usarCambioManual",0);
		}

		if(usarEmbreagem.isOn){
			CyveviaPrefs.SetInt("usarEmbreagem",1);
		}else{
			CyveviaPrefs.SetInt("usarEmbreagem",0);
		}

		if(usarCobrador.isOn){
			CyveviaPrefs.SetInt("usarCobrador",1);
		}else{
			CyveviaPrefs.SetInt("usarCobrador",0);
		}
		if(usarPlacas.isOn){
			CyveviaPrefs.SetInt("usarPlacas",1);
		}else{
			CyveviaPrefs.SetInt("usarPlacas",0);
		}

		if(iniciarLigado.isOn){
			CyveviaPrefs.SetInt("iniciarLigado",1);
		}else{
			CyveviaPrefs.SetInt("iniciarLigado",0);
		}

		if(freioEstacionamento.isOn){
			CyveviaPrefs.SetInt("freioEstacionamento",1);
		}else{
			CyveviaPrefs.SetInt("freioEstacionamento",0);
		}
		CyveviaPrefs.Save();

		// Defaults to 1, so the built-in skin scene opens unless another value was stored.
		// cenaEscolhaSkin writes 1 when a skin is confirmed.
		if(CyveviaPrefs.GetInt("usarSkinEmbutida",1) == 1){
			SceneManager.LoadScene("LOAD2_cenaEscolhaSkin");
		}else{
			SceneManager.LoadScene("LOAD2_cenaEscolhaSkinPasta");
		}
	}

}
