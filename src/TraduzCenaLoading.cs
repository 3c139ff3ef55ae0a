/*
 * Shows the app version on the loading screen; for example, version 1.4 displays "v1.4 (Android)".
 */
using UnityEngine;
using UnityEngine.UI;
using XenStudio.UI;
using UnityEngine.SceneManagement;

public class TraduzCenaLoading : MonoBehaviour {

    public Text textoStatus;

    void Awake()
    {
        textoStatus.text = "v" + Application.version + " (Android)";
    }
}
