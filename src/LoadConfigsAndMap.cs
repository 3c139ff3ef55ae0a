using UnityEngine;

/// <summary>Código que guarda as informações do BusMod pra depois checar na cena através das variáveis estáticas.</summary>
public class LoadConfigsAndMap : MonoBehaviour
{
    /// <summary>Qual veículo foi escolhido no BusMod.</summary>
    public static string onibus;

    /// <summary>Qual mapa foi escolhido no BusMod.</summary>
    public static string mapa;

    /// <summary>Qual entryPoint (ponto de spawn/skin) foi escolhido no BusMod.</summary>
    public static string entrypoint;

    private void Start()
    {
    }
}
