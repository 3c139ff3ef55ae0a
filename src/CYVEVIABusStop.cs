using UnityEngine;

/// <summary>O ponto de onibus (trigger com a tag CYVEVIABusStop): o onibus guarda o ponto em que esta.</summary>
public class CYVEVIABusStop : MonoBehaviour
{
    /// <summary>Se o ponto fica do lado esquerdo do onibus (portas esquerdas).</summary>
    public bool ehEsquerda;
}
