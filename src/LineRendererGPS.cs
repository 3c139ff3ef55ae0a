using System.Collections.Generic;
using UnityEngine;

/// <summary>	
/// Script que desenha as linhas de GPS num mapa.	
/// Rode em um objeto que tenha um LINE RENDERER.	
/// </summary>	
/// <remarks>	
/// Coloque o script em um objeto vazio que tenha um LINE RENDERER.	
/// Os filhos vão sendo desenhados na linha.	
/// </remarks>
public class LineRendererGPS : MonoBehaviour
{
    private LineRenderer linha;
    private List<Vector3> listaPosicoes;
    private Transform[] objFilhos;

    private void Awake()
    {
        // Usa o LINE RENDERER do objeto, ou cria a linha	
        this.linha = this.GetComponent<LineRenderer>();
        if (this.linha == null)
        {
            this.linha = this.gameObject.AddComponent<LineRenderer>();
        }

        // novas configurações Unity 5	
        this.linha.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        this.linha.receiveShadows = false;

        // configs p/ o componente LINE RENDERER	
        this.linha.useWorldSpace = true;
        this.linha.startWidth = 5f;
        this.linha.endWidth = 5f;
        this.gameObject.layer = 27;
        this.linha.material = new Material(Shader.Find("Legacy Shaders/Self-Illumin/Diffuse"));
        this.linha.material.color = Color.red;
    }

    private void Start()
    {
        this.listaPosicoes = new List<Vector3>();

        // Pega os filhos, ou seja, os pontos.	
        this.objFilhos = this.GetComponentsInChildren<Transform>();

        // Atualiza as linhas
        this.InvokeRepeating("AtualizaLinhas", 2f, 3f);
    }

    private void AtualizaLinhas()
    {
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
