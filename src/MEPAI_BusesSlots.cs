using UnityEngine;

/// <summary>Os modelos dos onibus da IA do mapa; o controlador do transito pede um de cada vez pro pool dele.</summary>
public class MEPAI_BusesSlots : MonoBehaviour
{
    /// <summary>A instancia do mapa atual.</summary>
    public static MEPAI_BusesSlots instance;

    /// <summary>Os modelos dos onibus da mao direita.</summary>
    public GameObject[] onibusDireita;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Uma copia de um onibus da mao direita sorteado, ou null se nao tem modelo.</summary>
    public GameObject GetBusRight()
    {
        return MEPAI_VehicleSlots.CriaUmDe(onibusDireita);
    }
}
