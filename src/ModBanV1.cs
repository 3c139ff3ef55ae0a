/*
 * Asks a remote endpoint whether a mod, identified by a hash code, is blocked. If it is, the code
 * shows a dialog in English or Portuguese whose OK button reloads the first scene. ChecaHashMD5 is
 * the entry point and starts the coroutine. The result is kept in the static flag ehModBanido,
 * which Awake sets back to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using XenStudio.UI;

public class ModBanV1 : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it, and it stays true until an Awake resets it.
    /// </summary>
    public static bool ehModBanido;
    public string sURLChecaBanMod = "http://modcheck.example/su/sumod.php?mod="; //link com a checagem de ban do mod pra alertar

    private void Awake()
    {
        ehModBanido = false;
    }

    public void ChecaHashMD5(string codigo)
    {
        StartCoroutine(ChecaModBanMD5(codigo)); //troquei Metodo para poder usar a coroutine de verificacao de ban do mod
    }
    public IEnumerator ChecaModBanMD5(string codigo)
    {
        // Empty or null input ends the coroutine before any request is sent.
        if (codigo == "" || codigo == null)
        {
            Debug.Log("Hash do mod vazio!");
            yield break;
        }

        // The trimmed code is appended directly to the base address, so sURLChecaBanMod must end
        // exactly where the value belongs.
        UnityWebRequest www = UnityWebRequest.Get(sURLChecaBanMod + codigo.Trim());
        yield return www.SendWebRequest();

        // Network or HTTP failures leave the flag as it was, so the mod keeps working when the
        // check cannot finish.
        if (!www.isNetworkError && !www.isHttpError)
        {
            if (www.downloadHandler.text.Equals("modbloqueado"))
            {
                ehModBanido = true;
            }
            // This tests the flag, not the reply, so a flag already true from an earlier check
            // also shows the dialog.
            if (ehModBanido)
            {
                Debug.LogError("OPS!");
                string msg = "";
                if (CYVEVIACanvasStart.ehEng)
                {
                    msg = "Sorry, you cannot use this mod. It was reported as unauthorized by the 3D artist.";
                }
                else
                {
                    msg = "Desculpe, você não pode usar este mod. Ele foi reportado como não autorizado pelo artista 3D.";
                }
                EasyMessageBox.Show(msg,
             null, null, null, false, null,
             "OK",
             () =>
             {
                 // Scene index 0 is the first scene in the build list.
                 UnityEngine.SceneManagement.SceneManager.LoadScene(0);
             },
             null, null, null, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly, 0
         );
                //se nao, segue a vida mod funciona normal
            }
        }
        yield return null;
    }
}
