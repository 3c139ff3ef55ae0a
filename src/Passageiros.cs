using UnityEngine;

/// <summary>
/// O passageiro: o lugar reservado pra ele no onibus e o estado dele (acenou, entrou, vai descer).
/// O CYVEVIACtrlPortasPeds reserva o lugar; o PedsCYVEVIASegueWayPoint e o onibus leem.
/// </summary>
public class Passageiros : MonoBehaviour
{
    /// <summary>O lugar dele no onibus.</summary>
    public Transform meuLugarNoBusao;

    /// <summary>Se o lugar e sentado (ou em pe).</summary>
    public bool passageiroSentadoNoBusao;

    /// <summary>Se o lugar e antes da catraca.</summary>
    public bool ehLugarAntesDaCatraca;

    /// <summary>Se ja acenou pro onibus.</summary>
    public bool jaAcenou;

    /// <summary>Se ja entrou no onibus.</summary>
    public bool jaEntrou;

    /// <summary>Se vai descer no proximo ponto.</summary>
    public bool vaiDescer;
}
