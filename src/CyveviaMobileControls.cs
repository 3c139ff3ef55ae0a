using Cyvevia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// O painel de controles do jogo (HUD): o esquema de controle escolhido, o volante e o freio
/// da tela, a pausa, a tela de espera, os botoes do cambio/motor/portas, o FOV das cameras.
/// O CarregaBusNoInicio liga o onibus do jogador aqui.
/// </summary>
public class CyveviaMobileControls : MonoBehaviour
{
    /// <summary>Os esquemas de controle.</summary>
    public enum tdsControles
    {
        teclado,
        tecladoNumerico,
        mouse,
        mouseETeclado,
        setasNaTela,
        tilt2,
        volante3,
        volanteLogitech
    }

    /// <summary>A instancia dele, pra achar de qualquer script.</summary>
    public static CyveviaMobileControls instance;

    /// <summary>O esquema de controle escolhido.</summary>
    public static tdsControles tipoControleEscolhido = tdsControles.teclado;

    /// <summary>Volante dos controles da tela (-1 a 1).</summary>
    public static float inputVolante;

    /// <summary>Freio dos controles da tela (0 a 1).</summary>
    public static float inputFreio;

    /// <summary>Se o jogo esta pausado.</summary>
    public static bool taPausado;

    /// <summary>O onibus do jogador.</summary>
    public GameObject busaoJogador;

    /// <summary>O motorista do onibus do jogador.</summary>
    public GameObject objMotoristaJogador;

    /// <summary>Os scripts do onibus do jogador e da camera.</summary>
    public CYVEVIAControlesBus scriptControlesBus;
    public VPStandardInputCyvevia scriptInputVPP;
    public MouseOrbitCSHARP scriptMouseOrbit;
    public CYVEVIACtrlPortasPeds scriptPortas;

    /// <summary>Se o onibus do jogador tem cambio manual.</summary>
    public bool ehCambioManual;

    /// <summary>Slider do FOV das cameras externas.</summary>
    public Slider sliderFovExterno;

    /// <summary>Tela de espera (loading) do carregamento do onibus.</summary>
    public GameObject telaEspera;

    /// <summary>Mensagem de teste mostrada ate o onibus carregar.</summary>
    public GameObject msgDeTeste;

    /// <summary>Botoes de ligar e desligar o motor.</summary>
    public GameObject botaoLigaMotor, botaoDesligaMotor;

    /// <summary>Botoes do cambio manual e do automatico (N/D/R).</summary>
    public GameObject botoesCambioManual, botoesCambioAutomatico;

    /// <summary>Botoes das portas direitas e esquerdas, na ordem das portas.</summary>
    public GameObject[] botoesPortasDireitas, botoesPortasEsquerdas;

    /// <summary>Partes de fora do onibus, escondidas na camera interna.</summary>
    public GameObject[] partesExternas;

    private void Awake()
    {
        instance = this;
        if (sliderFovExterno != null)
        {
            sliderFovExterno.onValueChanged.AddListener(MudouFovExterno);
        }
    }

    /// <summary>O slider do FOV externo mudou: guarda o valor e poe nas cameras de fora.</summary>
    public void MudouFovExterno(float valor)
    {
        MEPCONTROL.tempFOVexterior = valor;
        if (!MEPCONTROL.ehCameraInterna)
        {
            SetFovExterno();
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Aplica o esquema de controle escolhido (o painel de cada esquema vem depois).</summary>
    public void AlteraControleAgora()
    {
    }

    /// <summary>Aplica as opcoes de terreno (chaves terr*) aos terrenos (vem depois).</summary>
    public void AplicaOpTerrenosAtuais()
    {
    }

    /// <summary>Ajusta o volume do jogo (vem depois).</summary>
    public void AtualizaVolume()
    {
    }

    /// <summary>Mostra os botoes do cambio do onibus atual: manual ou automatico.</summary>
    public void AtualizaCambios()
    {
        if (botoesCambioManual != null)
        {
            botoesCambioManual.SetActive(ehCambioManual);
        }
        if (botoesCambioAutomatico != null)
        {
            botoesCambioAutomatico.SetActive(!ehCambioManual);
        }
    }

    /// <summary>Passa pra camera livre (F4).</summary>
    public void ClicouFreeCameraLivre()
    {
        if (scriptMouseOrbit != null)
        {
            scriptMouseOrbit.CameraF4();
        }
    }

    /// <summary>Esconde os botoes de ligar e desligar o motor.</summary>
    public void DesativaBotoesLigaDesligaMotor()
    {
        if (botaoLigaMotor != null)
        {
            botaoLigaMotor.SetActive(false);
        }
        if (botaoDesligaMotor != null)
        {
            botaoDesligaMotor.SetActive(false);
        }
    }

    /// <summary>Esconde a mensagem de teste.</summary>
    public void DesativaMsgDeTeste()
    {
        if (msgDeTeste != null)
        {
            msgDeTeste.SetActive(false);
        }
    }

    /// <summary>Destroi os passageiros que estao dentro do onibus atual.</summary>
    public void DestroiTodosOsPassageirosDoBusaoAtual()
    {
        if (busaoJogador == null)
        {
            return;
        }
        foreach (Passageiros passageiro in busaoJogador.GetComponentsInChildren<Passageiros>(true))
        {
            Destroy(passageiro.gameObject);
        }
    }

    /// <summary>Mostra so os botoes das portas que o onibus atual tem.</summary>
    public void MostraEscondeBotoesDasPortas()
    {
        MostraBotoesDasPortas(botoesPortasDireitas, scriptPortas == null ? 0 : scriptPortas.PortasDireitas.Length);
        MostraBotoesDasPortas(botoesPortasEsquerdas, scriptPortas == null ? 0 : scriptPortas.PortasEsquerdas.Length);
    }

    private void MostraBotoesDasPortas(GameObject[] botoes, int qtdePortas)
    {
        if (botoes == null)
        {
            return;
        }
        for (int i = 0; i < botoes.Length; i++)
        {
            if (botoes[i] != null)
            {
                botoes[i].SetActive(i < qtdePortas);
            }
        }
    }

    /// <summary>Mostra ou esconde o motorista do jogador.</summary>
    public void MostraMotorista(bool mostrar)
    {
        if (objMotoristaJogador != null)
        {
            objMotoristaJogador.SetActive(mostrar);
        }
    }

    /// <summary>Mostra ou esconde as partes de fora do onibus.</summary>
    public void MostraPartesExternas(bool mostrar)
    {
        if (partesExternas == null)
        {
            return;
        }
        foreach (GameObject parte in partesExternas)
        {
            if (parte != null)
            {
                parte.SetActive(mostrar);
            }
        }
    }

    /// <summary>Mostra ou esconde a tela de espera.</summary>
    public void MostraTelaEspera(bool mostrar)
    {
        if (telaEspera != null)
        {
            telaEspera.SetActive(mostrar);
        }
    }

    /// <summary>Volta a camera interna pro FOV dela.</summary>
    public void ResetCameraInternaAgora()
    {
        SetFovInterno();
    }

    /// <summary>Poe na camera o FOV das cameras externas.</summary>
    public void SetFovExterno()
    {
        Camera cam = Camera.main;
        if (cam != null)
        {
            cam.fieldOfView = MEPCONTROL.tempFOVexterior;
        }
    }

    /// <summary>Poe na camera o FOV da camera interna.</summary>
    public void SetFovInterno()
    {
        Camera cam = Camera.main;
        if (cam != null)
        {
            cam.fieldOfView = MEPCONTROL.tempFOVinterior;
        }
    }
}
