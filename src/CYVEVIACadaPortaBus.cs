using UnityEngine;

/// <summary>
/// Uma porta do onibus: se esta aberta, se e de entrada e/ou saida, e as folhas dela.
/// As listas das portas ficam no CYVEVIACtrlPortasPeds e no PortasBusNOVO.
/// </summary>
public class CYVEVIACadaPortaBus : MonoBehaviour
{
    /// <summary>Se a porta esta aberta.</summary>
    public bool tahAberta;

    /// <summary>Se os passageiros entram por ela.</summary>
    public bool ehEntrada;

    /// <summary>Se os passageiros saem por ela.</summary>
    public bool ehSaida;

    /// <summary>As pecas da primeira e da segunda folha da porta.</summary>
    public Transform[] objPortaFolha1, objPortaFolha2;

    /// <summary>Se a folha pode animar agora (liberado a cada abre/fecha).</summary>
    public bool podeAnimar;

    /// <summary>Libera a animacao da porta (chamado antes de abrir ou fechar).</summary>
    public void SetPodeAnimar()
    {
        podeAnimar = true;
    }
}
