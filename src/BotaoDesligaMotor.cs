using UnityEngine;

/// <summary>O botao de desligar o motor; enquanto apertado, o motor desliga.</summary>
public class BotaoDesligaMotor : MonoBehaviour
{
    /// <summary>Se o botao esta apertado.</summary>
    public static bool botaoDesligaMotorTahApertado;
}
