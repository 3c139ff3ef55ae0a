using UnityEngine;

/// <summary>
/// O controle simples do onibus montado pelo CarregaBusao (mod antigo): rodas, torque e
/// estabilidade lidos do _physics.ini. A direcao vem depois.
/// </summary>
public class VeiculoSimples : MonoBehaviour
{
    /// <summary>Colisores das rodas: FL, FR, RL, RR.</summary>
    public WheelCollider[] ColisorRodas = new WheelCollider[4];

    /// <summary>Modelos das rodas: FL, FR, RL, RR.</summary>
    public Transform[] MeshRodas = new Transform[4];

    /// <summary>Torque do motor.</summary>
    public int torque = 2500;

    /// <summary>Forca e velocidade lateral da estabilidade.</summary>
    public int estabilidadeForca = 1500;
    public int estabilidadeXvel = 1000;
}
