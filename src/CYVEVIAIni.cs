using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Le os .ini do onibus mod (CarregaBusao): linhas "chave=valor".
/// Linhas vazias, comentarios (; ou #) e cabecalhos [secao] sao ignorados; a chave repetida vale a ultima.
/// </summary>
public class CYVEVIAIni
{
    /// <summary>Os valores lidos, por chave.</summary>
    private Dictionary<string, string> valores = new Dictionary<string, string>();

    /// <summary>Le o arquivo; se ele nao existe ou nao abre, fica vazio e todo Get devolve o padrao.</summary>
    public CYVEVIAIni(string caminho)
    {
        try
        {
            if (!File.Exists(caminho))
            {
                Debug.LogWarning("Ini inexistente: " + caminho);
                return;
            }
            foreach (string linhaLida in File.ReadAllLines(caminho))
            {
                string linha = linhaLida.Trim();
                if (linha.Length == 0 || linha.StartsWith(";") || linha.StartsWith("#") || linha.StartsWith("["))
                {
                    continue;
                }
                int igual = linha.IndexOf('=');
                if (igual <= 0)
                {
                    continue;
                }
                valores[linha.Substring(0, igual).Trim()] = linha.Substring(igual + 1).Trim();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Falhou ao ler o ini " + caminho + ": " + e.Message);
        }
    }

    /// <summary>O texto da chave, ou o padrao.</summary>
    public string Get(string chave, string padrao)
    {
        string valor;
        if (valores.TryGetValue(chave, out valor))
        {
            return valor;
        }
        return padrao;
    }

    /// <summary>O numero da chave (ponto decimal), ou o padrao se falta ou nao e numero.</summary>
    public float Get(string chave, float padrao)
    {
        string valor;
        float numero;
        if (valores.TryGetValue(chave, out valor)
            && float.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out numero))
        {
            return numero;
        }
        return padrao;
    }

    /// <summary>O inteiro da chave (um valor com casas decimais e truncado), ou o padrao se falta ou nao e numero.</summary>
    public int Get(string chave, int padrao)
    {
        string valor;
        int inteiro;
        float numero;
        if (valores.TryGetValue(chave, out valor))
        {
            if (int.TryParse(valor, NumberStyles.Integer, CultureInfo.InvariantCulture, out inteiro))
            {
                return inteiro;
            }
            if (float.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out numero))
            {
                return (int)numero;
            }
        }
        return padrao;
    }
}
