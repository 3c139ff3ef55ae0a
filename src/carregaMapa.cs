/*
 * Replaces the current scene on start with the map named by the mapa pref.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class carregaMapa : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		SceneManager.LoadScene (CyveviaPrefs.GetString ("mapa","MOBILE1_cidade"));
	}
}
