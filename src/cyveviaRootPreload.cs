using UnityEngine;

/// <summary>
/// Raiz do preload (cena XXPCPRELOAD): fica viva entre as cenas, e a instancia diz
/// pro menu que o preload ja foi carregado.
/// </summary>
public class cyveviaRootPreload : MonoBehaviour
{
    /// <summary>A instancia carregada; null enquanto o preload nao foi carregado.</summary>
    public static cyveviaRootPreload instancia;

    private void Awake()
    {
        instancia = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        if (instancia == this)
        {
            instancia = null;
        }
    }
}
