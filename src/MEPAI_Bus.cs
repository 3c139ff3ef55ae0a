using UnityEngine;

/// <summary>Script dos veiculos da IA que diz se o veiculo e um onibus.</summary>
public class MEPAI_Bus : MonoBehaviour
{
    /// <summary>Se este veiculo da IA e um onibus.</summary>
    public bool ehBus = true;
}
