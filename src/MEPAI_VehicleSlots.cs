using UnityEngine;

/// <summary>Os modelos dos carros da IA do mapa (andando e estacionados); o transito pede um de cada vez pros pools.</summary>
public class MEPAI_VehicleSlots : MonoBehaviour
{
    /// <summary>A instancia do mapa atual.</summary>
    public static MEPAI_VehicleSlots instance;

    /// <summary>Os modelos dos carros que andam.</summary>
    public GameObject[] carros;

    /// <summary>Os modelos dos carros estacionados.</summary>
    public GameObject[] carrosEstacionados;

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

    /// <summary>Uma copia de um carro sorteado, ou null se nao tem modelo.</summary>
    public GameObject GetCar()
    {
        return CriaUmDe(carros);
    }

    /// <summary>Uma copia de um carro estacionado sorteado, ou null se nao tem modelo.</summary>
    public GameObject GetParkedCar()
    {
        return CriaUmDe(carrosEstacionados);
    }

    /// <summary>Uma copia de um dos modelos sorteado, ou null (tambem serve aos onibus da IA).</summary>
    internal static GameObject CriaUmDe(GameObject[] modelos)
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
