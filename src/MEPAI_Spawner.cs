using UnityEngine;

/// <summary>
/// O ponto de spawn do transito, no primeiro waypoint de uma rua (carros, onibus) ou de uma calcada
/// (pedestres, ciclistas): a cada intervalo (vezes o fator do controlador pro tipo) poe um do pool
/// ali, olhando pro proximo waypoint, so com a camera entre a distancia minima e a maxima de spawn.
/// </summary>
public class MEPAI_Spawner : MonoBehaviour
{
    public enum TipoSpawn { Carro, Onibus, Pedestre, Ciclista }

    /// <summary>O que este ponto spawna.</summary>
    public TipoSpawn tipo;

    /// <summary>Os segundos entre um spawn e outro, antes do fator do controlador.</summary>
    public float intervaloPraSpawn = 5f;

    float tempoDesdeUltimoSpawn;

    void Update()
    {
        bool ehPed = tipo == TipoSpawn.Pedestre || tipo == TipoSpawn.Ciclista;
        float fator = ehPed ? MEPAI_Traffic_System_Controller.intervaloPraSpawnFatorPeds
            : tipo == TipoSpawn.Onibus ? MEPAI_Traffic_System_Controller.intervaloPraSpawnFatorBuses
            : MEPAI_Traffic_System_Controller.intervaloPraSpawnFatorCars;
        tempoDesdeUltimoSpawn += Time.deltaTime;
        if (tempoDesdeUltimoSpawn < intervaloPraSpawn * fator)
        {
            return;
        }
        tempoDesdeUltimoSpawn = 0f;

        float distancia = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
        if (distancia < (ehPed ? MEPAI_Traffic_System_Controller.minDistanciaDoPlayerPraSpawnPED : MEPAI_Traffic_System_Controller.minDistanciaDoPlayerPraSpawn)
            || distancia > (ehPed ? MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawnPED : MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn))
        {
            return;
        }

        // O proximo waypoint como quem anda nele acha: na calcada o nextWayPoint, na rua o filho seguinte
        Transform proximo = null;
        PedsCYVEVIAWayPoint pontoDaCalcada = GetComponent<PedsCYVEVIAWayPoint>();
        if (pontoDaCalcada != null)
        {
            proximo = pontoDaCalcada.nextWayPoint;
        }
        else if (transform.parent != null && transform.GetSiblingIndex() + 1 < transform.parent.childCount)
        {
            proximo = transform.parent.GetChild(transform.GetSiblingIndex() + 1);
        }
        if (proximo == null)
        {
            return;
        }

        Quaternion rotacao = Quaternion.LookRotation(proximo.position - transform.position);
        switch (tipo)
        {
            case TipoSpawn.Carro:
                MEPAI_Traffic_System_Controller.CYVEVIASpawnCarroAgora(transform.position, rotacao, proximo);
                break;
            case TipoSpawn.Onibus:
                MEPAI_Traffic_System_Controller.CYVEVIASpawnBusaoAgora(transform.position, rotacao, proximo, "");
                break;
            case TipoSpawn.Pedestre:
                MEPAI_Traffic_System_Controller.CYVEVIASpawnPedAgora(transform.position, rotacao, ref proximo);
                break;
            case TipoSpawn.Ciclista:
                MEPAI_Traffic_System_Controller.CYVEVIASpawnCiclistaAgora(transform.position, rotacao, ref proximo);
                break;
        }
    }
}
