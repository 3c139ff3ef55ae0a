using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cenaCarregaSavegames : MonoBehaviour
{
    
	public void CarregaSavegame(int id)
	{
		// The slot id is the file name, for example id 3 reads savegames/3.txt.
		string text = Application.persistentDataPath + "/savegames/" + id.ToString() + ".txt";
		bool flag = false;
		if (System.IO.File.Exists(text))
		{
			Debug.LogError("Vamos carregar o savegame: " + text);
			INIParser iNIParser = new INIParser();
			iNIParser.Open(text);
			// "zzz" comes back when the map key is absent. Such a save is refused and nothing is
			// written to prefs.
			string text2 = iNIParser.ReadValue("savegame", "mapa", "zzz");
			if (text2.Equals("zzz"))
			{
				Debug.LogError("Mapa inexistente no save: " + text);
			}
			else
			{
				CyveviaPrefs.SetString("mapa",text2);
				CyveviaPrefs.SetInt("loadSaveGame",1);
                CyveviaPrefs.SetString("arqSaveGame", id.ToString() + ".txt");
				flag = true;
			}
			iNIParser.Close();
		}
		else
		{
			Debug.LogError("Savegame inexistente: " + text);
		}
		// The map loads only after the prefs are set and the parser is closed.
		if(flag == true)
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
