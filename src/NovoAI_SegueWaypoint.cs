using UnityEngine;

/// <summary>
/// O carro da IA que segue os waypoints: o controlador do transito da o proximo waypoint,
/// o PlayerCollision avisa quando o jogador bateu nele. A direcao do carro vem depois.
/// </summary>
public class NovoAI_SegueWaypoint : MonoBehaviour
{
    /// <summary>O waypoint pra onde o carro vai.</summary>
    public Transform waypoint;

    /// <summary>Se o jogador bateu neste carro.</summary>
    public bool bateu;

    /// <summary>Chamado quando o onibus do jogador bate no carro.</summary>
    public void MakeTheCollision()
    {
        bateu = true;
    }
}
