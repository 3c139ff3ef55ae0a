using UnityEngine;

/// <summary>
/// O ponto de onibus (trigger com a tag CYVEVIABusStop): o onibus guarda o ponto em que esta.
/// Poe passageiros da PassageirosPool em parte dos lugares de espera (MEPCONTROL.porcentagemPassageiros).
/// </summary>
public class CYVEVIABusStop : MonoBehaviour
{
    /// <summary>Se o ponto fica do lado esquerdo do onibus (portas esquerdas).</summary>
    public bool ehEsquerda;

    /// <summary>Onde os passageiros ficam esperando o onibus.</summary>
    public Transform[] lugaresDeEspera;

    void Start()
    {
        int qtdePassageiros = Mathf.RoundToInt(lugaresDeEspera.Length * MEPCONTROL.porcentagemPassageiros);
        for (int i = 0; i < qtdePassageiros; i++)
        {
            GameObject passageiro = PassageirosPool.GetPassageirosFromPool();
            if (passageiro == null)
            {
                return;
            }
            passageiro.transform.position = lugaresDeEspera[i].position;
            passageiro.transform.rotation = lugaresDeEspera[i].rotation;
            passageiro.SetActive(true);
        }
    }
}
