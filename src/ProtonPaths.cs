using UnityEngine;

/// <summary>
/// As pastas do jogo no aparelho, todas dentro do Application.persistentDataPath
/// (calculadas a cada leitura).
/// </summary>
public static class ProtonPaths
{
    /// <summary>Pasta de dados do jogo (sem barra no fim; ex: pastaDados + "/forceshowads.txt").</summary>
    public static string pastaDados
    {
        get { return Application.persistentDataPath; }
    }

    /// <summary>Pasta dos mods (sem barra no fim; ex: pastaMods + "/buses/" + arquivo).</summary>
    public static string pastaMods
    {
        get { return pastaDados + "/mods"; }
    }

    /// <summary>Pasta dos onibus mod, a mesma que pastaMods + "/buses/" (COM barra no fim: a lista concatena o nome do .ini direto).</summary>
    public static string pastaModsBuses
    {
        get { return pastaMods + "/buses/"; }
    }

    /// <summary>Pasta dos mapas mod (COM barra no fim: GerenciaModMapa1 concatena o nome do mapa direto).</summary>
    public static string pastaModsMapas
    {
        get { return pastaMods + "/maps/"; }
    }
}
