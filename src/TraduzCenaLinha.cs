/*
 * Sets the start button to its English text when the stored language, which defaults to "en-US",
 * is English; other languages keep the scene text.
 */
using UnityEngine;
using UnityEngine.UI;
using XenStudio.UI;

public class TraduzCenaLinha : MonoBehaviour
{
    public Text iniciarJogo;

    // Use this for initialization
    void Awake()
    {
        AplicaTraducao(CyveviaPrefs.GetString("idioma", "en-US"));
    }

    void AplicaTraducao(string lang)
    { //https://lingohub.com/632/language-codes
        if (lang.Equals("en-US"))
        {
            try { 
                iniciarJogo.text = "...load the game!";
            }
            catch
            {
            }
        }
    }
}
