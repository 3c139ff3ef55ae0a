/*
 * Loads a numbered savegame: reads the map name from the INI file, stores it with a load flag and
 * the file name in CyveviaPrefs, then starts the map load. Escape returns to scene 0.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cenaCarregaSavegames : MonoBehaviour
{
    
	public void CarregaSavegame(int id)
	{
		// Example: id 3 reads persistentDataPath/savegames/3.txt and stores "3.txt" as
		// arqSaveGame.
		string arquivo = Application.persistentDataPath + "/savegames/" + id.ToString() + ".txt";
		bool saveValido = false;
		if (System.IO.File.Exists(arquivo))
		{
			Debug.LogError("Vamos carregar o savegame: " + arquivo);
			INIParser ini = new INIParser();
			ini.Open(arquivo);
			// "zzz" is the default for a missing key, so only a save with a "mapa" entry in
			// section "savegame" is accepted.
			string mapa = ini.ReadValue("savegame", "mapa", "zzz");
			if (mapa.Equals("zzz"))
			{
				Debug.LogError("Mapa inexistente no save: " + arquivo);
			}
			else
			{
				CyveviaPrefs.SetString("mapa",mapa);
				CyveviaPrefs.SetInt("loadSaveGame",1);
                CyveviaPrefs.SetString("arqSaveGame", id.ToString() + ".txt");
				saveValido = true;
			}
			ini.Close();
		}
		else
		{
			Debug.LogError("Savegame inexistente: " + arquivo);
		}
		// The map load starts only after the INI file is closed and the prefs are written.
		if(saveValido == true)
		{
			ProtonConstantes.CarregaMapaAgora();
		}
	}
    
	public void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			ClicouVoltar();
		}
	}
    
    
    public void ClicouVoltar()
    {
	    SceneManager.LoadScene(0, LoadSceneMode.Single);
    }
    
}
