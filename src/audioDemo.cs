using UnityEngine;

/// <summary>O audio de demonstracao, tocado quando o onibus termina de carregar; o som do terminal espera ele acabar.</summary>
public class audioDemo : MonoBehaviour
{
    /// <summary>A instancia dele.</summary>
    public static audioDemo instance;

    /// <summary>O AudioSource do audio de demonstracao.</summary>
    public static AudioSource ass;

    private void Awake()
    {
        instance = this;
        ass = GetComponent<AudioSource>();
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
            ass = null;
        }
    }

    /// <summary>Toca o audio de demonstracao.</summary>
    public static void TocaDemoAgora()
    {
        if (ass != null)
        {
            ass.Play();
        }
    }
}
