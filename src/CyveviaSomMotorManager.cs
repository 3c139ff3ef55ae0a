using UnityEngine;

/// <summary>
/// O som realista do motor (scriptRES do onibus): recebe a cada frame o estado do motor,
/// da velocidade, do acelerador e da marcha. A mixagem dos sons vem depois.
/// </summary>
public class CyveviaSomMotorManager : MonoBehaviour
{
    /// <summary>Se o motor esta ligado.</summary>
    public bool isEngineOn;

    /// <summary>Rotacao atual do motor.</summary>
    public float engineCurrentRPM;

    /// <summary>Rotacao maxima do motor.</summary>
    public float maxRPMLimit;

    /// <summary>Velocidade atual (km/h).</summary>
    public float currentSpeed;

    /// <summary>Marcha atual.</summary>
    public int engineCurrentGear;

    /// <summary>Se o acelerador esta apertado, e quanto (0 a 1).</summary>
    public bool gasPedalPressing;
    public float gasPedalValueToSet;

    /// <summary>Se o onibus esta perdendo ou ganhando velocidade.</summary>
    public bool tahPerdendoVelocidade;
    public bool tahGanhandoVelocidade;
}
