/*
 * Runs the mod-bus selection screen. It lists the .ini files in the mods folder from ProtonPaths
 * and saves the chosen file name and driving options to CyveviaPrefs before loading the mod skin
 * scene. Awake restores the toggles, creates the folder if needed and fills the list through
 * clicouAtualizaListaDaPasta, which the refresh button also calls. The text in textoNomeBus, not
 * the dropdown index, is what gets saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class cenaEscolhaOnibusMod : MonoBehaviour {

	/// <summary>
	/// Static, so it outlives this object. OnDestroy clears it so the texture is no longer
	/// referenced after the scene ends.
	/// </summary>
	public static Texture2D load_s01_texture;
	public Dropdown listaEscolhaBus;
	public Text textoNomeBus;
	string pastaDosMods;
	string caminhoCompletoDoMod;
	string nomeDoMod;

	public RawImage imgVisualizacao;

	public Toggle usarCambioManual;
	public Toggle usarEmbreagem;
	public Toggle carregarConsoleDebug;
	public Text txtPasta;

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
			SalvaBusModEVaiPraSkin();
		}
	}

	public void clicouAtualizaListaDaPasta(){
		// Clearing first keeps a refresh from appending copies of files already listed.
		listaEscolhaBus.ClearOptions();
		AddBusDaPastaNaLista();
		listaTrocouAtualizaVisualizacao();
	}

	public void clicouAjuda(){
		if(MEPCONTROL.ehRodoviario){
			Application.OpenURL(ProtonConstantes.urlSiteModsR);
		}else{
			Application.OpenURL(ProtonConstantes.urlSiteModsU);
		}
	}
	
	public void AddBusDaPastaNaLista(){
		// Any error reading the folder is swallowed, leaving the list without new options.
		try{
			List<string> opcoesNomeBus = new List<string>();
			DirectoryInfo pasta = new DirectoryInfo(pastaDosMods);
			FileInfo[] arquivos = pasta.GetFiles("*.ini");
			foreach(FileInfo arq in arquivos){
				// Entries are full file names with the extension, e.g. bus.ini, and that is the
				// form stored in onibusDaPasta.
				opcoesNomeBus.Add(arq.Name);
			}
			listaEscolhaBus.AddOptions(opcoesNomeBus);
		}catch{}
	}

	void Awake(){

		usarCambioManual.isOn = (CyveviaPrefs.GetInt("usarCambioManual",0) == 1);
		usarEmbreagem.isOn = (CyveviaPrefs.GetInt("usarEmbreagem",0) == 1);
		carregarConsoleDebug.isOn = (CyveviaPrefs.GetInt("carregarConsoleDebug",0) == 1);

		usarEmbreagem.isOn = false;
		usarEmbreagem.gameObject.SetActive(false);

		pastaDosMods = ProtonPaths.pastaModsBuses;
		try{
			txtPasta.text = pastaDosMods;
		}catch{}
		try{
			if(!Directory.Exists(pastaDosMods)){
				Directory.CreateDirectory(pastaDosMods);
			}
		}catch{}
		clicouAtualizaListaDaPasta();
	}

	void OnDestroy(){
		load_s01_texture = null;
	}

	private void puxaImgVisualizacao(){
	}

	public void listaTrocouAtualizaVisualizacao(){
			nomeDoMod = textoNomeBus.text;
				// Plain concatenation, so pastaDosMods must already end with a path separator.
				caminhoCompletoDoMod = pastaDosMods+nomeDoMod;
				puxaImgVisualizacao();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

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

	public void SalvaBusModEVaiPraSkin(){
		CyveviaPrefs.SetInt("loadSaveGame",0);
			Debug.Log(nomeDoMod);
			nomeDoMod = textoNomeBus.text;
			// The mod flag and file are written only when a name is shown. Confirming with an
			// empty list keeps whatever was stored before.
			if(nomeDoMod != ""){
				CyveviaPrefs.SetString("onibusDaPasta",nomeDoMod);
				CyveviaPrefs.SetInt("usarModBus",1);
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

			if(carregarConsoleDebug.isOn){
				CyveviaPrefs.SetInt("carregarConsoleDebug",1);
			}else{
				CyveviaPrefs.SetInt("carregarConsoleDebug",0);
			}
			CyveviaPrefs.Save();
		SceneManager.LoadScene("LOAD2_cenaEscolhaSkinMod");
	}

	void Start(){
		try{
			if(gAds.instance!=null)
				gAds.instance.ShowInterstitial();
		}catch{

		}
	}

}
