using UnityEngine;

/// <summary>
/// As configuracoes do jogo (opcoes, onibus escolhido, mapa, linha...).
/// Grava direto no PlayerPrefs, com as mesmas chaves: quem le com PlayerPrefs acha o mesmo valor
/// (ex: ProtonConstantes.ehOnibusDeAcessoAntecipado le "bus" que a escolha do onibus grava aqui).
/// </summary>
public static class CyveviaPrefs
{
    /// <summary>Le um inteiro; se a chave nao existe devolve o padrao.</summary>
    public static int GetInt(string chave, int padrao)
    {
        return PlayerPrefs.GetInt(chave, padrao);
    }

    /// <summary>Le um float; se a chave nao existe devolve o padrao (chamadas com padrao int caem aqui tambem).</summary>
    public static float GetFloat(string chave, float padrao)
    {
        return PlayerPrefs.GetFloat(chave, padrao);
    }

    /// <summary>Le um texto; se a chave nao existe devolve o padrao.</summary>
    public static string GetString(string chave, string padrao)
    {
        return PlayerPrefs.GetString(chave, padrao);
    }

    /// <summary>Grava um inteiro (na memoria; vai pro disco no Save).</summary>
    public static void SetInt(string chave, int valor)
    {
        PlayerPrefs.SetInt(chave, valor);
    }

    /// <summary>Grava um float (na memoria; vai pro disco no Save).</summary>
    public static void SetFloat(string chave, float valor)
    {
        PlayerPrefs.SetFloat(chave, valor);
    }

    /// <summary>Grava um texto (na memoria; vai pro disco no Save).</summary>
    public static void SetString(string chave, string valor)
    {
        PlayerPrefs.SetString(chave, valor);
    }

    /// <summary>Salva as configuracoes no disco.</summary>
    public static void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>Salva no disco na hora (usado ao sair do jogo e ao gravar a posicao do banco).</summary>
    public static void SaveNow()
    {
        PlayerPrefs.Save();
    }

    /// <summary>Apaga todas as configuracoes (reset das opcoes no menu inicial).</summary>
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
