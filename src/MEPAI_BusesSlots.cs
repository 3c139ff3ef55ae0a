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
        return CriaUmDe(onibusDireita);
    }

    private static GameObject CriaUmDe(GameObject[] modelos)
    {
        if (modelos == null || modelos.Length == 0)
        {
            return null;
        }
        GameObject modelo = modelos[Random.Range(0, modelos.Length)];
        if (modelo == null)
        {
            return null;
        }
        return Instantiate(modelo);
    }
}
