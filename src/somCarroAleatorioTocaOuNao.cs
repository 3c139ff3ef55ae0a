/*
 * Each time the object is enabled, the looping car sound plays with a chance of chanceEm100
 * percent; otherwise the source is stopped and disabled. With the default 5, a roll between 0 and
 * 100 of 5 or less plays it.
 */
using UnityEngine;

public class somCarroAleatorioTocaOuNao : MonoBehaviour
{
    public AudioSource meuSom;
    public float chanceEm100 = 5;

    void OnEnable()
    {
        try
        {
            bool tocarSom = false;
            tocarSom = (Random.Range(0f, 100f) <= chanceEm100);
            meuSom.enabled = tocarSom;
            if (tocarSom)
            {
                meuSom.loop = true;
                meuSom.Play();
            }
            else
            {
                meuSom.Stop();
            }
        }
        catch
        {
            // Ignora
        }
    }
}
