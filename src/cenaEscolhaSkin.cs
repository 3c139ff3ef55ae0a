/*
 * Runs the built-in skin selection for the bus saved under the bus key. Start builds a hard-coded
 * skin list for that bus, restores the last list position and loads a preview from Resources.
 * SalvaSkinEVaiProMapa stores the shown skin name before loading the map scene. Escape returns to
 * the bus scene, and clicouCenaSkinDaPasta switches to the folder-skin scene without saving. Skin
 * names double as asset names, so each must match a texture under onibus/<bus>/skins/ for its
 * preview to appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cenaEscolhaSkin : MonoBehaviour {
	string nomeDoBus;
	/// <summary>
	/// Resources-relative folder ending in a slash, so a skin name can be appended directly.
	/// </summary>
	string pastaDaSkin;
	public Dropdown listaEscolhaSkin;
	public Text textoNomeSkin;
	string nomeArquivoSkin;
	string caminhoArquivoSkin;
	
	public RawImage imgSkin;

	/// <summary>
	/// Per-device skin folder for the current bus. It is only written to txtPastaSkinAparelho,
	/// which Start disables.
	/// </summary>
	public string pastaDaSkinNoAparelho;
	public Text txtPastaSkinAparelho;

	void Update(){
		if (Input.GetKeyUp(KeyCode.Escape)){
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
			SceneManager.LoadScene("LOAD1_cenaEscolhaOnibus");
		}else if (Input.GetKeyUp(KeyCode.LeftArrow)){
			SetasVoltarAvancar(-1);
		}else if (Input.GetKeyUp(KeyCode.RightArrow)){
			SetasVoltarAvancar(1);
		}else if (Input.GetKeyUp(KeyCode.Return)){
			SalvaSkinEVaiProMapa();
		}
	}

	void Start(){
		// Falls back to pbc when no bus was ever saved.
		nomeDoBus = CyveviaPrefs.GetString("bus","pbc");
		pastaDaSkin = "onibus/"+nomeDoBus+"/skins/";
		pastaDaSkinNoAparelho = Application.persistentDataPath + "/skins/" + nomeDoBus;
		// Guards a missing text reference so Start still goes on to build the list.
		try{
			txtPastaSkinAparelho.text = pastaDaSkinNoAparelho;
			txtPastaSkinAparelho.enabled = false;
		}catch{}
		List<string> opcoesNomeSkin = new List<string>();
		// Each case holds the skins for one bus name, and their order is the dropdown order the
		// saved index refers to. A bus with no case, such as the dev or rodoviario entries, gets
		// an empty list.
		switch(nomeDoBus){
		case "pbc":
			opcoesNomeSkin.Add("ARITransAzul");
			opcoesNomeSkin.Add("ARITransVinho");
			opcoesNomeSkin.Add("ARITransVerde");
			opcoesNomeSkin.Add("ARITransLaranja");
			opcoesNomeSkin.Add("cyvevia azul");
			opcoesNomeSkin.Add("cyvevia vermelho");
			opcoesNomeSkin.Add("cyvevia amarelo");
			opcoesNomeSkin.Add("cyvevia verde");
			opcoesNomeSkin.Add("magenta");
			opcoesNomeSkin.Add("ciano");
			opcoesNomeSkin.Add("faixa vermelha");
			opcoesNomeSkin.Add("tahoma");
			opcoesNomeSkin.Add("a2 escolar");
			// Generic entries a1 to a8 are looked up under each bus's own folder, so every bus
			// listing them needs its own textures.
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
			opcoesNomeSkin.Add("abc");
			opcoesNomeSkin.Add("itajai");
			opcoesNomeSkin.Add("merces");
			opcoesNomeSkin.Add("metra");
			opcoesNomeSkin.Add("metra azul");
			opcoesNomeSkin.Add("onicamp");
			opcoesNomeSkin.Add("szczecin");
			opcoesNomeSkin.Add("urubupunga");
			opcoesNomeSkin.Add("vipe");
			opcoesNomeSkin.Add("brt rio");
			opcoesNomeSkin.Add("maua");
			opcoesNomeSkin.Add("manaus");
		break;
		case "vip2":
			opcoesNomeSkin.Add("CYVEVIAAzul");
			opcoesNomeSkin.Add("CYVEVIAVermelho");
			opcoesNomeSkin.Add("urubupunga");
			opcoesNomeSkin.Add("area4");
			opcoesNomeSkin.Add("area8");
			opcoesNomeSkin.Add("branco");
			opcoesNomeSkin.Add("vermelho");
			opcoesNomeSkin.Add("azul");
			opcoesNomeSkin.Add("amarelo");
		break;
		case "Mi2U11":
			opcoesNomeSkin.Add("CYVEVIAAzul");
			opcoesNomeSkin.Add("CYVEVIAVerde");
			opcoesNomeSkin.Add("CYVEVIAAmarelo");
			opcoesNomeSkin.Add("CYVEVIABranco");
			opcoesNomeSkin.Add("CYVEVIAVermelho");
			opcoesNomeSkin.Add("branco");
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
		break;
		case "t07":
			opcoesNomeSkin.Add("branco");
			opcoesNomeSkin.Add("cyvevia azul");
			opcoesNomeSkin.Add("cyvevia vermelho");
			opcoesNomeSkin.Add("SBC");
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
		break;
		case "riob58":
			opcoesNomeSkin.Add("Faixa Vermelha");
			opcoesNomeSkin.Add("Faixa Verde");
			opcoesNomeSkin.Add("Intermunicipal SP");
			opcoesNomeSkin.Add("Bairro a Bairro");
			opcoesNomeSkin.Add("Bonequinhos");
			opcoesNomeSkin.Add("Corredor ABD");
			opcoesNomeSkin.Add("STU Cinza");
			opcoesNomeSkin.Add("STU Faixa Vermelha");
			opcoesNomeSkin.Add("STU Vermelho");
		break;
		case "urplus":
			opcoesNomeSkin.Add("ABD");
			opcoesNomeSkin.Add("Piracicaba");
			opcoesNomeSkin.Add("Recife");
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
		break;
		case "Mond08":
			opcoesNomeSkin.Add("ABD");
			opcoesNomeSkin.Add("ABD2");
			opcoesNomeSkin.Add("Campinas");
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
		break;
		case "t14":
			opcoesNomeSkin.Add("Recife");
			opcoesNomeSkin.Add("Maua");
			opcoesNomeSkin.Add("Porto");
			opcoesNomeSkin.Add("EMTU");
			opcoesNomeSkin.Add("SBC");
			opcoesNomeSkin.Add("Canarinho");
			opcoesNomeSkin.Add("Praia Grande");
			opcoesNomeSkin.Add("Verde");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("branco");
		break;
		case "vip4":
			opcoesNomeSkin.Add("SBC");
			opcoesNomeSkin.Add("Transcol");
			opcoesNomeSkin.Add("Verde");
			opcoesNomeSkin.Add("Rio");
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
			opcoesNomeSkin.Add("SBC");
			opcoesNomeSkin.Add("branco");
		break;
		case "senmidi":
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("branco");
			opcoesNomeSkin.Add("azul");
			opcoesNomeSkin.Add("vermelho");
			break;
		case "tgv":
			opcoesNomeSkin.Add("faixa vermelha");
			opcoesNomeSkin.Add("SBC");
			opcoesNomeSkin.Add("Canarinho");
			opcoesNomeSkin.Add("EPT");
			opcoesNomeSkin.Add("Caieiras");
			opcoesNomeSkin.Add("Himalaia");
			opcoesNomeSkin.Add("Santa Rita");
			opcoesNomeSkin.Add("Porto Alegre");
			opcoesNomeSkin.Add("Sao Roque");
			opcoesNomeSkin.Add("branco");
			break;
		case "Mi2M":
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a8");
			opcoesNomeSkin.Add("Chile");
			opcoesNomeSkin.Add("Mairipora");
			opcoesNomeSkin.Add("PE");
			opcoesNomeSkin.Add("Rio");
			opcoesNomeSkin.Add("branco");
			break;
		case "MiBRTS":
			opcoesNomeSkin.Add("Curitiba");
			opcoesNomeSkin.Add("Metropolitano");
			opcoesNomeSkin.Add("MRJ");
			opcoesNomeSkin.Add("Rio");
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
			break;
		case "vip12p":
			opcoesNomeSkin.Add("Bonequinhos");
			opcoesNomeSkin.Add("EMTU");
			opcoesNomeSkin.Add("Campos");
			opcoesNomeSkin.Add("Ferraz");
			opcoesNomeSkin.Add("Sao Silvestre");
			opcoesNomeSkin.Add("SBC");
			opcoesNomeSkin.Add("Urubu");
			opcoesNomeSkin.Add("Jacarei");
			opcoesNomeSkin.Add("Osasco");
			opcoesNomeSkin.Add("Perimetral");
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
		break;
		case "vip14p":
			opcoesNomeSkin.Add("a1");
			opcoesNomeSkin.Add("a2");
			opcoesNomeSkin.Add("a3");
			opcoesNomeSkin.Add("a4");
			opcoesNomeSkin.Add("a5");
			opcoesNomeSkin.Add("a6");
			opcoesNomeSkin.Add("a7");
			opcoesNomeSkin.Add("a8");
			opcoesNomeSkin.Add("Campinas");
			opcoesNomeSkin.Add("EMTU");
			break;
		case "PAR1200":
			opcoesNomeSkin.Add("ada");
			opcoesNomeSkin.Add("Asas");
			opcoesNomeSkin.Add("Br");
			opcoesNomeSkin.Add("cax");
			opcoesNomeSkin.Add("itap");
			opcoesNomeSkin.Add("Lito");
			opcoesNomeSkin.Add("TU");
			break;
		}

		// Clearing removes any options set up beforehand, so only this bus's skins appear.
		listaEscolhaSkin.ClearOptions();
		listaEscolhaSkin.AddOptions(opcoesNomeSkin);

		try{
			// listaSkinItem is shared by all buses, so one index is reapplied to whichever bus is
			// current. A 9 saved while on pbc selects branco on t14, its tenth entry. Exceptions
			// here are swallowed.
			listaEscolhaSkin.value = CyveviaPrefs.GetInt("listaSkinItem",0);
		}catch{
		}

		// Called directly so the preview matches the restored selection.
		listaSkinsTrocouAtualizaVisualizacao();
	}

	void OnDestroy(){
		try{
			// Saves the position Start reads back on the next visit.
			CyveviaPrefs.SetInt("listaSkinItem",listaEscolhaSkin.value);
		}catch{
		}
	}

	public void listaSkinsTrocouAtualizaVisualizacao(){
			nomeArquivoSkin = textoNomeSkin.text;
			// Bus t14 and skin Recife give onibus/t14/skins/Recife.
			caminhoArquivoSkin = pastaDaSkin + nomeArquivoSkin;
		try{
			// Resources.Load gives null when no asset matches, and the as-cast gives null for a
			// non-texture, so the image is then cleared.
			imgSkin.texture = Resources.Load(caminhoArquivoSkin) as Texture;
		}catch{
			imgSkin.texture = null;
		}
		// Collecting and unloading after each swap lets the previous, now unreferenced preview
		// texture be released.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Steps with wrap-around: with t14's 10 skins, forward at index 9 returns to 0 and back at 0
	/// goes to 9. An exception resets the selection to 0.
	/// </summary>
	public void SetasVoltarAvancar(int indice){
		try{
			if(listaEscolhaSkin.value == listaEscolhaSkin.options.Count-1 && indice > 0){
				listaEscolhaSkin.value = 0;
			}else if(listaEscolhaSkin.value == 0 && indice < 0){
				listaEscolhaSkin.value = listaEscolhaSkin.options.Count-1;
			}else{
				listaEscolhaSkin.value += indice;
			}
		}catch{
			listaEscolhaSkin.value = 0;
		}
	}

	public void SalvaSkinEVaiProMapa(){
			nomeArquivoSkin = textoNomeSkin.text;
			// An empty name writes nothing, keeping the earlier skin and flag. Otherwise
			// usarSkinEmbutida becomes 1, which makes cenaEscolhaOnibus open this scene next time.
			if(nomeArquivoSkin != ""){
				CyveviaPrefs.SetString("skin",nomeArquivoSkin);
				CyveviaPrefs.SetInt("usarSkinEmbutida",1);
			}
			// Flushes the stored values before the scene changes.
			CyveviaPrefs.Save();
		SceneManager.LoadScene("LOAD3_cenaEscolhaMapa");
	}
	public void clicouCenaSkinDaPasta(){
		// Writes no preference, though OnDestroy still stores the list index as the scene unloads.
		SceneManager.LoadScene("LOAD2_cenaEscolhaSkinPasta");
	}
}
