/*
 * Button handlers: one loads the scene at build index 0, and the other three open fixed web pages
 * through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cenaAgradecimentos : MonoBehaviour {

    public void clicouVoltar()
    {
        SceneManager.LoadScene(0);
    }

    public void clicouFace()
    {
        Application.OpenURL("http://www.facebook.com/samplegamepage");
    }

    public void clicouBlog()
    {
        Application.OpenURL("http://blog.sample-game.example");
    }
    public void clicouYouTube()
    {
        Application.OpenURL("http://www.youtube.com/samplechannel");
    }
}
