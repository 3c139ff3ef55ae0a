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

    /// <summary>As pecas da primeira e da segunda folha da porta (o onibus acha pelos nomes, ex. 1R1 e 1R2).</summary>
    public Transform[] objPortaFolha1, objPortaFolha2;

    /// <summary>Quanto cada folha gira pra abrir (a segunda gira pro outro lado) e a velocidade.</summary>
    public float anguloAberta = 90f, grausPorSegundo = 180f;

    /// <summary>Se a folha pode animar agora (liberado a cada abre/fecha; mudar so tahAberta tambem move a folha).</summary>
    public bool podeAnimar;

    float anguloAtual;
    Quaternion[] fechada1, fechada2;

    /// <summary>Libera a animacao da porta (chamado antes de abrir ou fechar).</summary>
    public void SetPodeAnimar()
    {
        podeAnimar = true;
    }

    void Update()
    {
        float alvo = tahAberta ? anguloAberta : 0f;
        if (!podeAnimar && anguloAtual == alvo)
        {
            return;
        }
        if (fechada1 == null)
        {
            fechada1 = GuardaRotacoes(objPortaFolha1);
            fechada2 = GuardaRotacoes(objPortaFolha2);
        }
        anguloAtual = Mathf.MoveTowards(anguloAtual, alvo, grausPorSegundo * Time.deltaTime);
        GiraFolhas(objPortaFolha1, fechada1, anguloAtual);
        GiraFolhas(objPortaFolha2, fechada2, -anguloAtual);
        if (anguloAtual == alvo)
        {
            podeAnimar = false;
        }
    }

    /// <summary>A rotacao de cada peca com a porta fechada.</summary>
    static Quaternion[] GuardaRotacoes(Transform[] folhas)
    {
        Quaternion[] rotacoes = new Quaternion[folhas == null ? 0 : folhas.Length];
        for (int i = 0; i < rotacoes.Length; i++)
        {
            rotacoes[i] = folhas[i] ? folhas[i].localRotation : Quaternion.identity;
        }
        return rotacoes;
    }

    static void GiraFolhas(Transform[] folhas, Quaternion[] fechada, float angulo)
    {
        for (int i = 0; folhas != null && i < fechada.Length && i < folhas.Length; i++)
        {
            if (folhas[i])
            {
                folhas[i].localRotation = fechada[i] * Quaternion.Euler(0f, angulo, 0f);
            }
        }
    }
}
