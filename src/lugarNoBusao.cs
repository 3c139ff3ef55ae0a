using UnityEngine;

/// <summary>Um lugar no onibus (sentado ou em pe); o CYVEVIACtrlPortasPeds embaralha e reserva.</summary>
public class lugarNoBusao : MonoBehaviour
{
    /// <summary>Se o lugar fica antes da catraca.</summary>
    public bool ehAntesDaCatraca;

    /// <summary>Se o lugar foi reservado.</summary>
    public bool tahOcupado;

    /// <summary>Se tem mesmo alguem no lugar (um reservado sem ninguem e liberado de tempos em tempos).</summary>
    public bool temGenteMesmo;
}
