using UnityEngine;

/// <summary>
/// O carro (ou onibus) da IA que segue os waypoints da rua: o controlador do transito da o primeiro,
/// o carro anda ate ele e pega o proximo (o waypoint seguinte da mesma rua, na ordem dos filhos);
/// no fim da rua volta pro pool. Freia pro que tiver na frente com a regra do CYVEVIATraffic_PedWalk
/// e fica parado um tempo quando o jogador bate nele (PlayerCollision).
/// </summary>
public class NovoAI_SegueWaypoint : MonoBehaviour
{
    /// <summary>O waypoint pra onde o carro vai.</summary>
    public Transform waypoint;

    public float accel = 0.8f;
    public float inertia = 0.9f;
    public float speedLimit = 10f;
    public float minSpeed = 1f;

    /// <summary>A que distancia do waypoint o carro ja pega o proximo.</summary>
    public float distanciaPraTrocarWaypoint = 1f;

    /// <summary>Quanto tempo fica parado depois que o jogador bateu nele.</summary>
    public float tempoParadoDepoisDaBatida = 5f;

    /// <summary>Se o jogador bateu neste carro (fica parado ate passar o tempo).</summary>
    public bool bateu;

    public float currentSpeed;

    /// <summary>Se no ultimo passo da fisica tinha alguem na frente (AIBus/Player/CYVEVIAForceAIStop).</summary>
    public bool temAlguemNaFrente;

    private void OnDisable()
    {
        CancelInvoke();
        currentSpeed = 0f;
        bateu = false;
        temAlguemNaFrente = false;
    }

    private void FixedUpdate()
    {
        if (bateu || temAlguemNaFrente)
        {
            Slow();
        }
        else
        {
            Accell();
        }
        // O OnTriggerStay marca de novo a cada passo enquanto tiver alguem na frente
        temAlguemNaFrente = false;

        if (waypoint && Vector3.Distance(transform.position, waypoint.position) < distanciaPraTrocarWaypoint)
        {
            AssumeProximoWaypoint();
        }
    }

    // A mesma regra dos raycasts do CYVEVIATraffic_PedWalk: onibus, jogador ou bloqueio a menos de 3 m
    // na frente, ou o jogador a menos de 7 m.
    private void OnTriggerStay(Collider outro)
    {
        if (outro.transform.IsChildOf(transform))
        {
            return;
        }
        bool ehPlayer = outro.CompareTag(MEPAI_Traffic_System_Controller.strTagPlayer);
        if (!ehPlayer && !outro.CompareTag(MEPAI_Traffic_System_Controller.strTagAIBus) && !outro.CompareTag(MEPAI_Traffic_System_Controller.strTagForceAIStop))
        {
            return;
        }
        Vector3 local = transform.InverseTransformPoint(outro.transform.position);
        if (local.z > 0f && local.z < (ehPlayer ? 7f : 3f))
        {
            temAlguemNaFrente = true;
        }
    }

    private void Accell()
    {
        if (!waypoint)
        {
            return;
        }
        Vector3 direcao = waypoint.position - transform.position;
        if (direcao.magnitude > 0f)
        {
            transform.rotation = Quaternion.LookRotation(direcao);
        }
        currentSpeed = currentSpeed + accel * accel;
        if (currentSpeed >= speedLimit)
        {
            currentSpeed = speedLimit;
        }
        transform.position = Vector3.MoveTowards(transform.position, waypoint.position, Time.fixedDeltaTime * currentSpeed);
    }

    private void Slow()
    {
        currentSpeed = currentSpeed * inertia;
        if (currentSpeed <= minSpeed)
        {
            currentSpeed = 0f;
        }
        transform.Translate(0f, 0f, Time.fixedDeltaTime * currentSpeed);
    }

    private void AssumeProximoWaypoint()
    {
        Transform rua = waypoint.parent;
        int proximo = waypoint.GetSiblingIndex() + 1;
        if (rua != null && proximo < rua.childCount)
        {
            waypoint = rua.GetChild(proximo);
        }
        else
        {
            // Fim da rua: volta pro pool (o RemoveCar separa carro de onibus)
            MEPAI_Traffic_System_Controller.RemoveCar(gameObject);
        }
    }

    /// <summary>Chamado quando o onibus do jogador bate no carro: ele para e so volta a andar depois de um tempo.</summary>
    public void MakeTheCollision()
    {
        bateu = true;
        currentSpeed = 0f;
        CancelInvoke("VoltaAAndar");
        Invoke("VoltaAAndar", tempoParadoDepoisDaBatida);
    }

    private void VoltaAAndar()
    {
        bateu = false;
    }
}
