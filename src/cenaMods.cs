/*
 * Handles menu navigation: one button loads the MOD_letreiros scene, while the back button or the
 * Escape key returns to the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class cenaMods : MonoBehaviour {

    public void botaoModsLetreiro()
    {
        SceneManager.LoadScene("MOD_letreiros");
    }

    public void clicouVoltar()
    {
        SceneManager.LoadScene(0);
    }

    // Update is called once per frame
    void Update () {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            clicouVoltar();
        }
    }

}
