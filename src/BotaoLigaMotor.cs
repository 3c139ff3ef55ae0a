using UnityEngine;

/// <summary>O botao de ligar o motor; enquanto apertado, o motor da partida.</summary>
public class BotaoLigaMotor : MonoBehaviour
{
    /// <summary>Se o botao esta apertado.</summary>
    public static bool botaoLigaMotorTahApertado;
}
