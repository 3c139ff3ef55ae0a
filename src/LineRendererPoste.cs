using System.Collections.Generic;
using UnityEngine;

/// <summary>	
/// Script que desenha as linhas elétricas de EBT's.
/// Rode em um objeto que tenha um LINE RENDERER.	
/// </summary>	
/// <remarks>	
/// Coloque o script em um objeto vazio que tenha um LINE RENDERER.	
/// Os filhos vão sendo desenhados na linha.	
/// </remarks>
[RequireComponent(typeof(LineRenderer))]
public class LineRendererPoste : MonoBehaviour
{
    private LineRenderer linha;
    private List<Vector3> listaPosicoes;

    /// <summary>O material associado aos objetos de LineRenderer, preenchido no Inspector.</summary>
    public Material material;
    private Transform[] objFilhos;
    private float size = 0.15f;
    private bool ativo = true;

    private void Awake()
    {
        if (this.material == null)
        {
            Debug.LogError("O fio de poste " + this.gameObject.name + " precisa ter o material associado!");
            this.ativo = false;
        }
        else
        {
            // Cria a linha	
            this.linha = this.gameObject.GetComponent<LineRenderer>();

            // novas configurações Unity 5	
            this.linha.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            this.linha.receiveShadows = false;

            // configs p/ o componente LINE RENDERER	
            this.linha.useWorldSpace = true;
            this.linha.startWidth = this.size;
            this.linha.endWidth = this.size;
            this.linha.material = this.material;
        }
    }

    private void Start()
    {
        if (!this.ativo)
        {
            return;
        }
        this.listaPosicoes = new List<Vector3>();

        // Pega os filhos, ou seja, os pontos.	
        this.objFilhos = this.GetComponentsInChildren<Transform>();

        // Atualiza as linhas
        this.InvokeRepeating("AtualizaLinhas", 2f, 3f);
    }

    private void AtualizaLinhas()
    {
        if (!this.ativo)
        {
            return;
        }
        this.listaPosicoes.Clear();
        for (int i = 1; i < this.objFilhos.Length; i++)
        {
            try
            {
                this.listaPosicoes.Add(this.objFilhos[i].position);
            }
            catch
            {
            }
        }

        // Joga isso pra dentro da classe LineRenderer	
        this.linha.SetVertexCount(this.listaPosicoes.Count);
        this.linha.SetPositions(this.listaPosicoes.ToArray());
    }
}
