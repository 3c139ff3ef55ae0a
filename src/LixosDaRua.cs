using UnityEngine;

/// <summary>Sistema de ativação aleatório de lixos da rua.</summary>
public class LixosDaRua : MonoBehaviour
{
    /// <summary>Se o script tá habilitado ou não, definido no Inspector.</summary>
    public bool podeMostrarLixos = true;

    /// <summary>Chance máxima de mostrar os lixos, de 0% a 100%.</summary>
    public int chanceMostrarLixoEm100 = 50;
    
    /// <summary>Lista dos objetos de Lixo que estão nessa área.</summary>
    public GameObject[] lixos;

    private void OnEnable()
    {
        if (this.podeMostrarLixos && Random.Range(0, 100) < this.chanceMostrarLixoEm100)
        {
            this.AtivaLixoAleatorio();
        }
    }

    private void AtivaLixoAleatorio()
    {
        try
        {
            this.lixos[Random.Range(0, this.lixos.Length)].SetActive(true);
        }
        catch
        {
        }
    }
}
