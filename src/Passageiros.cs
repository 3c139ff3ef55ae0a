using Cyvevia;
using UnityEngine;

/// <summary>
/// O passageiro: espera no ponto, acena pro onibus, entra por uma porta de entrada aberta, passa no
/// validador e na catraca, vai pro lugar reservado, pede parada e desce por uma porta de saida aberta.
/// O CYVEVIACtrlPortasPeds reserva o lugar; o PedsCYVEVIASegueWayPoint anda com ele; o onibus le o vaiDescer.
/// </summary>
public class Passageiros : MonoBehaviour
{
    /// <summary>O lugar dele no onibus (reservado pelo CYVEVIACtrlPortasPeds).</summary>
    [System.NonSerialized]
    public Transform meuLugarNoBusao;

    /// <summary>Se o lugar e sentado (ou em pe).</summary>
    public bool passageiroSentadoNoBusao;

    /// <summary>Se o lugar e antes da catraca (ai nao passa nela).</summary>
    public bool ehLugarAntesDaCatraca;

    /// <summary>Se ja acenou pro onibus.</summary>
    public bool jaAcenou;

    /// <summary>Se ja entrou no onibus.</summary>
    public bool jaEntrou;

    /// <summary>Se vai descer no proximo ponto.</summary>
    public bool vaiDescer;

    /// <summary>Pra escolher a voz.</summary>
    public VozesPassageiros.Sexo sexo = VozesPassageiros.Sexo.Homem;

    /// <summary>O peso que ele poe no onibus.</summary>
    public float pesoKg = 70f;

    /// <summary>Distancia do onibus pra acenar e da porta aberta pra ir entrar.</summary>
    public float distanciaPraAcenar = 40f, distanciaPraEntrar = 12f;

    /// <summary>Quanto tempo fica no onibus ate querer descer (sorteado entre os dois).</summary>
    public float tempoMinimoViagem = 60f, tempoMaximoViagem = 300f;

    /// <summary>Quanto tempo fica girando a catraca.</summary>
    public float tempoNaCatraca = 1f;

    public enum EstadoPassageiro { NoPonto, Entrando, NaCatraca, IndoProLugar, NoLugar, EsperandoSaida, Saindo, Fora }

    public EstadoPassageiro estado = EstadoPassageiro.NoPonto;

    const float velocidadeOnibusParado = 2f;
    const float distanciaChegou = 0.3f;

    CYVEVIACtrlPortasPeds scriptPortas;
    CYVEVIAControlesBus scriptBus;
    PedsCYVEVIASegueWayPoint scriptAndar;
    Catraca scriptCatraca;
    lugarNoBusao meuLugar;
    CYVEVIACadaPortaBus portaAlvo;
    Transform alvoAtual, pontoFora;
    float tempoNoEstado, tempoDeViagem;

    void Awake()
    {
        scriptAndar = GetComponent<PedsCYVEVIASegueWayPoint>();
    }

    void OnDestroy()
    {
        if (pontoFora)
        {
            Destroy(pontoFora.gameObject);
        }
    }

    /// <summary>Acha o onibus do jogador (o que tem o controle das portas).</summary>
    bool AchaOnibus()
    {
        if (scriptPortas == null)
        {
            scriptPortas = FindObjectOfType<CYVEVIACtrlPortasPeds>();
            if (scriptPortas == null)
            {
                return false;
            }
            scriptBus = scriptPortas.GetComponent<CYVEVIAControlesBus>();
            scriptCatraca = scriptPortas.GetComponentInChildren<Catraca>();
        }
        return scriptBus != null;
    }

    void Update()
    {
        if (scriptAndar == null || (estado != EstadoPassageiro.Fora && !AchaOnibus()))
        {
            return;     //quem anda eh o PedsCYVEVIASegueWayPoint: sem ele nao sai do lugar
        }
        tempoNoEstado += Time.deltaTime;

        switch (estado)
        {
            case EstadoPassageiro.NoPonto:
                EsperaNoPonto();
                break;
            case EstadoPassageiro.Entrando:
                if (Chegou())
                {
                    EntraNoOnibus();
                }
                else if (!portaAlvo.tahAberta)
                {
                    DesisteDeEntrar();
                }
                break;
            case EstadoPassageiro.NaCatraca:
                PassaNaCatraca();
                break;
            case EstadoPassageiro.IndoProLugar:
                if (meuLugarNoBusao == null)
                {
                    // o lugar sumiu: fica em pe onde esta
                    Para(false);
                    MudaEstado(EstadoPassageiro.NoLugar);
                }
                else if (Chegou())
                {
                    ChegaNoLugar();
                }
                break;
            case EstadoPassageiro.NoLugar:
                Viaja();
                break;
            case EstadoPassageiro.EsperandoSaida:
                PedeParada();
                portaAlvo = PortaAbertaMaisPerto(false, Mathf.Infinity);
                if (portaAlvo != null && OnibusParado())
                {
                    Anda(portaAlvo.transform);
                    MudaEstado(EstadoPassageiro.Saindo);
                }
                break;
            case EstadoPassageiro.Saindo:
                if (Chegou())
                {
                    Desce();
                }
                break;
            case EstadoPassageiro.Fora:
                if (Chegou())
                {
                    PassageirosPool.RemovePassageiro(gameObject);
                }
                break;
        }
    }

    void EsperaNoPonto()
    {
        float distOnibus = Vector3.Distance(transform.position, scriptBus.transform.position);
        if (!jaAcenou && distOnibus < distanciaPraAcenar)
        {
            try
            {
                scriptAndar.AcenaRapidinho();
            }
            catch
            {
            }
            jaAcenou = true;    //acena uma vez so
        }

        if (!OnibusParado())
        {
            return;
        }
        CYVEVIACadaPortaBus porta = PortaAbertaMaisPerto(true, distanciaPraEntrar);
        if (porta == null || !scriptPortas.ReservaLugar(transform))
        {
            return;     //sem porta aberta perto, ou busao lotado
        }
        meuLugar = meuLugarNoBusao.GetComponent<lugarNoBusao>();
        portaAlvo = porta;
        Anda(porta.transform);
        MudaEstado(EstadoPassageiro.Entrando);
    }

    /// <summary>A porta fechou antes dele chegar: solta o lugar e volta a esperar.</summary>
    void DesisteDeEntrar()
    {
        LiberaMeuLugar();
        meuLugarNoBusao = null;
        Para(false);
        MudaEstado(EstadoPassageiro.NoPonto);
    }

    void EntraNoOnibus()
    {
        jaEntrou = true;
        transform.SetParent(scriptBus.transform, true);
        scriptBus.qtdePassageirosNoBusao++;
        scriptBus.AlteraMassaBusao(pesoKg);
        Fala(VozesPassageiros.TipoDeFala.Saudacao);

        if (!ehLugarAntesDaCatraca && scriptCatraca != null)
        {
            Anda(scriptCatraca.transform);
            MudaEstado(EstadoPassageiro.NaCatraca);
        }
        else
        {
            Anda(meuLugarNoBusao);
            MudaEstado(EstadoPassageiro.IndoProLugar);
        }
    }

    /// <summary>Um de cada vez: chega na catraca, passa o cartao no validador, gira a catraca e e contado.</summary>
    void PassaNaCatraca()
    {
        if (scriptCatraca.passageiroNaCatraca != this)
        {
            if (scriptCatraca.passageiroNaCatraca != null || !Chegou())
            {
                return;
            }
            scriptCatraca.passageiroNaCatraca = this;
            tempoNoEstado = 0;
            scriptBus.TocaValidador();
            return;
        }
        if (tempoNoEstado < tempoNaCatraca)
        {
            return;
        }
        scriptBus.TocaCatraca();
        scriptBus.AddUmPassageiroNaContagem();
        scriptCatraca.passageiroNaCatraca = null;
        Anda(meuLugarNoBusao);
        MudaEstado(EstadoPassageiro.IndoProLugar);
    }

    void ChegaNoLugar()
    {
        if (meuLugar)
        {
            meuLugar.temGenteMesmo = true;
        }
        transform.rotation = meuLugarNoBusao.rotation;
        Para(passageiroSentadoNoBusao);
        tempoDeViagem = Random.Range(tempoMinimoViagem, tempoMaximoViagem);
        MudaEstado(EstadoPassageiro.NoLugar);
    }

    /// <summary>Depois do tempo de viagem quer descer: pede parada, solta o lugar e vai esperar a porta.</summary>
    void Viaja()
    {
        if (!vaiDescer && tempoNoEstado >= tempoDeViagem)
        {
            vaiDescer = true;
        }
        if (!vaiDescer)
        {
            return;
        }
        PedeParada();
        LiberaMeuLugar();
        if (scriptPortas.localEsperarSaida)
        {
            Anda(scriptPortas.localEsperarSaida);
        }
        else
        {
            Para(false);
        }
        MudaEstado(EstadoPassageiro.EsperandoSaida);
    }

    /// <summary>Aperta o botao de parada: a campainha toca uma vez por ponto (o onibus controla).</summary>
    void PedeParada()
    {
        if (!scriptBus.jaTocouCampainha && !scriptPortas.TemPortaDeSaidaAberta())
        {
            scriptBus.LigaParadaSolicitada(true);
        }
    }

    void Desce()
    {
        transform.SetParent(null, true);
        jaEntrou = false;
        vaiDescer = false;
        scriptBus.qtdePassageirosNoBusao--;
        scriptBus.AlteraMassaBusao(-pesoKg);
        Fala(VozesPassageiros.TipoDeFala.Despedida);

        // sai uns metros pra fora da porta e volta pra pool
        Vector3 praFora = portaAlvo.transform.position - scriptBus.transform.position;
        praFora.y = 0;
        pontoFora = new GameObject("saida " + name).transform;
        pontoFora.position = portaAlvo.transform.position + praFora.normalized * 3f;
        Anda(pontoFora);
        MudaEstado(EstadoPassageiro.Fora);
    }

    void LiberaMeuLugar()
    {
        if (meuLugar)
        {
            meuLugar.tahOcupado = false;
            meuLugar.temGenteMesmo = false;
        }
        meuLugar = null;
    }

    /// <summary>A porta aberta mais perto, de entrada ou de saida, dos dois lados.</summary>
    CYVEVIACadaPortaBus PortaAbertaMaisPerto(bool deEntrada, float distanciaMaxima)
    {
        CYVEVIACadaPortaBus melhor = null;
        float menor = distanciaMaxima;
        foreach (CYVEVIACadaPortaBus cada in deEntrada ? scriptPortas.PortasEntradasDireitas : scriptPortas.PortasSaidasDireitas)
        {
            VePorta(cada, ref melhor, ref menor);
        }
        foreach (CYVEVIACadaPortaBus cada in deEntrada ? scriptPortas.PortasEntradasEsquerdas : scriptPortas.PortasSaidasEsquerdas)
        {
            VePorta(cada, ref melhor, ref menor);
        }
        return melhor;
    }

    void VePorta(CYVEVIACadaPortaBus porta, ref CYVEVIACadaPortaBus melhor, ref float menor)
    {
        if (porta == null || !porta.tahAberta)
        {
            return;
        }
        float dist = Vector3.Distance(transform.position, porta.transform.position);
        if (dist <= menor)
        {
            menor = dist;
            melhor = porta;
        }
    }

    bool OnibusParado()
    {
        return scriptBus.speedkmh < velocidadeOnibusParado;
    }

    void Fala(VozesPassageiros.TipoDeFala tipo)
    {
        try
        {
            AudioClip voz = scriptBus.scriptVoz.PegaVozAnterior(tipo, sexo);
            AudioSource fonte = GetComponent<AudioSource>();
            if (voz != null && fonte != null)
            {
                fonte.PlayOneShot(voz);
            }
        }
        catch
        {
        }
    }

    /// <summary>Manda o PedsCYVEVIASegueWayPoint andar ate o ponto.</summary>
    void Anda(Transform alvo)
    {
        alvoAtual = alvo;
        scriptAndar.tahSentado = false;
        scriptAndar.waypoint = alvo;
        scriptAndar.podeAndarAgora = true;
        scriptAndar.tipoMovimento = 1;
    }

    void Para(bool sentado)
    {
        alvoAtual = null;
        scriptAndar.tipoMovimento = 0;
        scriptAndar.tahSentado = sentado;
    }

    bool Chegou()
    {
        if (alvoAtual == null)
        {
            return true;
        }
        return Vector3.Distance(transform.position, alvoAtual.position) < distanciaChegou;
    }

    void MudaEstado(EstadoPassageiro novo)
    {
        estado = novo;
        tempoNoEstado = 0;
    }
}
