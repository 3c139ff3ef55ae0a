using Cyvevia;
using UnityEngine;

/// <summary>
/// Origem flutuante dos mapas grandes: segue o onibus do jogador. Espera o onibus carregar
/// antes de comecar. O deslocamento do mundo vem depois.
/// </summary>
public class FloatingOrigin : MonoBehaviour
{
    /// <summary>Fica true ate o onibus do jogador terminar de carregar.</summary>
    public static bool temQueEsperarNoComeco = true;

    /// <summary>Os controles do onibus do jogador.</summary>
    public CYVEVIAControlesBus scriptJogador;
}
