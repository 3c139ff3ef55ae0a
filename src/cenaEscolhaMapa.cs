/*
 * Lets the player pick a map and three options before the line choice. Start restores the toggles
 * from CyveviaPrefs and fills the dropdown by edition: MEPCONTROL.ehRodoviario,
 * MEPCONTROL.ehVersaoLite or the full list. SalvaMapaEVaiProEntrypoint writes the map name and the
 * three toggles back as 0/1 ints, saves, and loads the line choice scene. Escape returns to one of
 * two skin scenes, chosen by the "usarModBus" pref.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cenaEscolhaMapa : MonoBehaviour
{
	private string nomeDoMapa;

	public Dropdown listaEscolhaMapa;
	
	public Text txtEscolhaMapa;
	
	public RawImage imgDemoMapa;

	public Toggle usarDetalhesExtras;
	
	public Toggle usarSkinsDoMapa;
	public Toggle usarSkinsPersonalizadas;

	private void Start()
	{
		this.usarDetalhesExtras.isOn = (CyveviaPrefs.GetInt("usarDetalhesExtras1", 0) == 1);
		this.usarSkinsDoMapa.isOn = (CyveviaPrefs.GetInt("usarSkinsDoMapa", 0) == 1);
		this.usarSkinsPersonalizadas.isOn =  (CyveviaPrefs.GetInt("usarModsDeSkinsNoTrafego", 0) == 1);
		
		// Runs after the toggles are restored, so the custom-skins toggle's interactable state
		// matches the saved map-skins setting.
		this.tgSkinsMapaAlterou();

		bool existsMapModPath = File.Exists(ProtonPaths.pastaMods + "/enablemapmod");

		List<string> mapas = new List<string>();
		
		if (MEPCONTROL.ehRodoviario)
		{
			mapas.Add("MAPA DO RODOVIARIO");
		}
		else if (MEPCONTROL.ehVersaoLite)
		{
			mapas.Add("Aricanduva");
		}
		else
		{
			mapas.Add("Aricanduva");
			mapas.Add("Polo Industrial");
			mapas.Add("Longeee");
			mapas.Add("Tests for mods");
			mapas.Add("empty_test_bus_fps");
		}


		// Options are appended without clearing, so any options set in the scene stay in front of
		// these.
		this.listaEscolhaMapa.AddOptions(mapas);
		this.listaMapasAtualizaImagem();
	}
	
	
	
	
	
	
	
	public void SetasVoltarAvancar(int indice)
	{
		try
		{
			// Wraps around: the last option plus one gives the first, and the first minus one
			// gives the last; any exception resets to the first.
			if (this.listaEscolhaMapa.value == this.listaEscolhaMapa.options.Count - 1 && indice > 0)
			{
				this.listaEscolhaMapa.value = 0;
			}
			else if (this.listaEscolhaMapa.value == 0 && indice < 0)
			{
				this.listaEscolhaMapa.value = this.listaEscolhaMapa.options.Count - 1;
			}
			else
			{
				this.listaEscolhaMapa.value += indice;
			}
		}
		catch
		{
			this.listaEscolhaMapa.value = 0;
		}
	}
	
	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
			if(CyveviaPrefs.GetInt("usarModBus",0) == 1)
			{
				SceneManager.LoadScene("LOAD2_cenaEscolhaSkinMod");
			}
			else
			{
				SceneManager.LoadScene("LOAD2_cenaEscolhaSkin");
			}
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			this.SetasVoltarAvancar(-1);
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow))
		{
			this.SetasVoltarAvancar(1);
		}
		else if (Input.GetKeyUp(KeyCode.Return))
		{
			this.SalvaMapaEVaiProEntrypoint();
		}
	}

	public void listaMapasAtualizaImagem()
	{
		// Reads the caption text; "Polo Industrial" loads "imgsMapas/Polo Industrial", and a
		// missing asset gives null, which clears the image.
		this.nomeDoMapa = this.txtEscolhaMapa.text;
		
		string caminhoTextura = "imgsMapas/" + this.nomeDoMapa;
		try
		{
			this.imgDemoMapa.texture = Resources.Load(caminhoTextura) as Texture;
		}
		catch
		{
			this.imgDemoMapa.texture = null;
		}
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	public void tgSkinsMapaAlterou()
	{
		// The custom-skins option can only be changed while map skins are on.
		usarSkinsPersonalizadas.interactable = (this.usarSkinsDoMapa.isOn);
	}
	
	public void SalvaMapaEVaiProEntrypoint()
	{
		this.nomeDoMapa = this.txtEscolhaMapa.text;
		// An empty caption keeps the earlier "mapa" pref.
		if (this.nomeDoMapa != "")
		{
			CyveviaPrefs.SetString("mapa", this.nomeDoMapa);
		}

		if (this.usarDetalhesExtras.isOn)
		{
			CyveviaPrefs.SetInt("usarDetalhesExtras1", 1);
		}
		else
		{
			CyveviaPrefs.SetInt("usarDetalhesExtras1", 0);
		}

		if (this.usarSkinsDoMapa.isOn)
		{
			CyveviaPrefs.SetInt("usarSkinsDoMapa", 1);
		}
		else
		{
			CyveviaPrefs.SetInt("usarSkinsDoMapa", 0);
		}
		
		// Saved from isOn even while the toggle is not interactable, so a value set earlier is
		// kept when map skins are off.
		if (this.usarSkinsPersonalizadas.isOn)
		{
			CyveviaPrefs.SetInt("usarModsDeSkinsNoTrafego", 1);
		}
		else
		{
			CyveviaPrefs.SetInt("usarModsDeSkinsNoTrafego", 0);
		}
		
		CyveviaPrefs.Save();
		
		SceneManager.LoadScene("LOAD4_cenaEscolhaLinha");
	}
}
