using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cache dos sons e texturas lidos das pastas dos mods (CyveviaUtils), por caminho do arquivo.
/// Limpo ao recarregar o onibus com Shift.
/// </summary>
public static class DicCacheMods
{
    /// <summary>Sons ja carregados, por caminho.</summary>
    public static Dictionary<string, AudioClip> dicSom = new Dictionary<string, AudioClip>();

    /// <summary>Texturas ja carregadas, por caminho.</summary>
    public static Dictionary<string, Texture2D> dicTex = new Dictionary<string, Texture2D>();

    /// <summary>Esvazia o cache, pra ler os arquivos de novo.</summary>
    public static void ClearCache()
    {
        dicSom.Clear();
        dicTex.Clear();
    }
}
