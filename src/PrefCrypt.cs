using UnityEngine;

/// <summary>
/// As chaves do usuario e das licencas temporarias ("u", Device09, Device01...), guardadas no
/// mesmo PlayerPrefs, com as chaves de quem chama. Aqui nao tem cifra: so le e apaga.
/// </summary>
public static class PrefCrypt
{
    /// <summary>
    /// Le o texto da chave; devolve null se a chave nao existe
    /// (ProtonConstantes.GetCurrentUserID testa null pra usar "defaultuser").
    /// </summary>
    public static string GetString(string chave)
    {
        if (!PlayerPrefs.HasKey(chave))
        {
            return null;
        }
        return PlayerPrefs.GetString(chave);
    }

    /// <summary>Apaga a chave.</summary>
    public static void DeleteKey(string chave)
    {
        PlayerPrefs.DeleteKey(chave);
    }
}
