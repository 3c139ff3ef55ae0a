using UnityEngine;

/// <summary>O canvas do PC dentro do jogo; enquanto o console dele esta aberto, as teclas nao vao pro jogo.</summary>
public class CyveviaCanvasPC : MonoBehaviour
{
    /// <summary>Se o console esta aberto.</summary>
    public static bool consoleAtivo;
}
