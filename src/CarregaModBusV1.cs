using UnityEngine;

/// <summary>
/// Carrega um onibus mod (V1) da pasta de mods com a skin escolhida; o CarregaBusNoInicio
/// cria este script na hora de carregar.
/// </summary>
public class CarregaModBusV1 : MonoBehaviour
{
    /// <summary>O validador do mod (ModBanV1).</summary>
    public ModBanV1 scriptModBan;

    /// <summary>
    /// Monta o onibus do arquivo do mod e da skin e devolve ele, ou null se nao conseguiu.
    /// O carregador ainda nao esta aqui (vem depois): por enquanto devolve null.
    /// </summary>
    public GameObject LoadBusModV1(string arquivoDoMod, string skinDoMod)
    {
        Debug.LogWarning("CarregaModBusV1: o carregador de onibus mod vem depois; nao carregou " + arquivoDoMod + " (skin " + skinDoMod + ")");
        return null;
    }
}
