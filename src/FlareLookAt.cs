using UnityEngine;

/// <summary>Acha o onibus do jogador (tag Player) mais perto de um ponto.</summary>
public class FlareLookAt : MonoBehaviour
{
    /// <summary>A tag do onibus do jogador.</summary>
    public const string tagJogador = "Player";

    /// <summary>O objeto com a tag Player mais perto da posicao, ou null se nao tem nenhum.</summary>
    public static GameObject FindClosestEnemy(Vector3 posicao)
    {
        GameObject maisPerto = null;
        float menorDistancia = Mathf.Infinity;
        foreach (GameObject onibus in GameObject.FindGameObjectsWithTag(tagJogador))
        {
            float distancia = (onibus.transform.position - posicao).sqrMagnitude;
            if (distancia < menorDistancia)
            {
                menorDistancia = distancia;
                maisPerto = onibus;
            }
        }
        return maisPerto;
    }
}
