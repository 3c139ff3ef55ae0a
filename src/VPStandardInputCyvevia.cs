using UnityEngine;

/// <summary>
/// A entrada do VPP (Vehicle Physics Pro) do onibus: le os eixos e botoes de
/// CyveviaInputConstants (volante, acelerador, freio, embreagem, marchas, partida) e os
/// controles da tela, e escreve no canal de entrada do veiculo (data canal 0).
/// As marchas N/D/R do automatico vem dos botoes do onibus (TocaMarchaN/1/R); as teclas delas
/// passam pelo onibus (ClicouMarchaN/D/R), que as ignora com a eletrica desligada. Com a eletrica
/// do onibus desligada a chave fica em desligado. O volante e o freio lidos vao pro
/// CyveviaMobileControls (inputVolante, inputFreio), que o onibus le pras setas e pro freio.
/// </summary>
public class VPStandardInputCyvevia : MonoBehaviour
{
    // Canal de entrada do VPP e os ids dele.
    const int canalEntrada = 0;
    const int idVolante = 0, idAcelerador = 1, idFreio = 2, idFreioDeMao = 3, idEmbreagem = 4;
    const int idMarchaManual = 5, idMarchaAutomatica = 6, idChave = 9;

    // Marchas do automatico: R = 2, N = 3, D = 4 (como o onibus le).
    const int marchaR = 2, marchaN = 3, marchaD = 4;

    // Chave: -1 desliga, 0 ligado, 1 dando partida.
    const int chaveDesliga = -1, chaveLigado = 0, chavePartida = 1;

    /// <summary>O veiculo que recebe a entrada (no mesmo objeto).</summary>
    public VehiclePhysics.VehicleBase veiculo;

    /// <summary>O onibus, de onde vem o freio de mao.</summary>
    private Cyvevia.CYVEVIAControlesBus scriptOnibus;

    /// <summary>Volante atual (-1 a 1), suavizado no teclado.</summary>
    private float volante;

    private void Awake()
    {
        if (veiculo == null)
        {
            veiculo = GetComponent<VehiclePhysics.VehicleBase>();
        }
        scriptOnibus = GetComponent<Cyvevia.CYVEVIAControlesBus>();
    }

    private void Update()
    {
        if (veiculo == null)
        {
            return;
        }

        volante = LeVolante(volante);
        if (!EhControleDaTela())
        {
            CyveviaMobileControls.inputVolante = volante;
        }
        Escreve(idVolante, volante);
        Escreve(idAcelerador, EixoOuBotao(CyveviaInputConstants.strJoyThrottle, CyveviaInputConstants.strKeyThrottle));
        Escreve(idFreio, LeFreio());
        Escreve(idEmbreagem, EixoOuBotao(CyveviaInputConstants.strJoyClutch, CyveviaInputConstants.strClutch));
        if (scriptOnibus != null)
        {
            Escreve(idFreioDeMao, scriptOnibus.freioDeMaoAtivado ? 1f : 0f);
        }

        LeMarchaManual();
        LeChave();
        if (scriptOnibus != null)
        {
            scriptOnibus.TocaBuzina(Input.GetButton(CyveviaInputConstants.strHorn));
            if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticNeutral)) scriptOnibus.ClicouMarchaN();
            else if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticDrive)) scriptOnibus.ClicouMarchaD();
            else if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticReverse)) scriptOnibus.ClicouMarchaR();
        }
    }

    /// <summary>Freio: o da tela nos esquemas de tela, senao o pedal (eixo ou tecla), que vai pro inputFreio.</summary>
    private static float LeFreio()
    {
        if (EhControleDaTela())
        {
            return Mathf.Clamp01(CyveviaMobileControls.inputFreio);
        }
        float freio = EixoOuBotao(CyveviaInputConstants.strJoyBrake, CyveviaInputConstants.strKeyBrake);
        CyveviaMobileControls.inputFreio = freio;
        return freio;
    }

    /// <summary>Se o esquema escolhido e um dos controles da tela (setas, tilt, volante na tela).</summary>
    internal static bool EhControleDaTela()
    {
        CyveviaMobileControls.tdsControles esquema = CyveviaMobileControls.tipoControleEscolhido;
        return esquema == CyveviaMobileControls.tdsControles.setasNaTela
            || esquema == CyveviaMobileControls.tdsControles.tilt2
            || esquema == CyveviaMobileControls.tdsControles.volante3;
    }

    /// <summary>Volante: o da tela nos esquemas de tela, senao o eixo do volante, senao as teclas.</summary>
    internal static float LeVolante(float atual)
    {
        if (EhControleDaTela())
        {
            return Mathf.Clamp(CyveviaMobileControls.inputVolante, -1f, 1f);
        }

        float eixo = Input.GetAxis(CyveviaInputConstants.strJoySteeringWheel);
        if (Mathf.Abs(eixo) > 0.001f)
        {
            return Mathf.Clamp(eixo, -1f, 1f);
        }

        float alvo = 0f;
        if (Input.GetButton(CyveviaInputConstants.strKeyLeftTurn))
        {
            alvo -= 1f;
        }
        if (Input.GetButton(CyveviaInputConstants.strKeyRightTurn))
        {
            alvo += 1f;
        }
        if (!CyveviaInputConstants.usarSensibilidadeTeclado)
        {
            return alvo;
        }
        float taxa = alvo == 0f ? CyveviaInputConstants.tecladoAutoCenterRate : CyveviaInputConstants.tecladoMovementRate;
        return Mathf.MoveTowards(atual, alvo, taxa * Time.deltaTime);
    }

    /// <summary>O maior entre o eixo do joystick (0 a 1) e o botao do teclado (0 ou 1).</summary>
    internal static float EixoOuBotao(string eixo, string botao)
    {
        float valor = Mathf.Clamp01(Input.GetAxis(eixo));
        if (Input.GetButton(botao))
        {
            valor = 1f;
        }
        return valor;
    }

    /// <summary>Botoes do cambio manual: N, R, 1 a 6, sobe e desce.</summary>
    private void LeMarchaManual()
    {
        int marcha = veiculo.data.Get(canalEntrada, idMarchaManual);
        if (Input.GetButtonDown(CyveviaInputConstants.strManualNeutral)) marcha = 0;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualReverse)) marcha = -1;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGear1)) marcha = 1;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGear2)) marcha = 2;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGear3)) marcha = 3;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGear4)) marcha = 4;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGear5)) marcha = 5;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGear6)) marcha = 6;
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGearUp)) marcha = Mathf.Min(marcha + 1, 6);
        else if (Input.GetButtonDown(CyveviaInputConstants.strManualGearDown)) marcha = Mathf.Max(marcha - 1, -1);
        veiculo.data.Set(canalEntrada, idMarchaManual, marcha);
    }

    /// <summary>Partida e desligar: botoes do teclado ou da tela (BotaoLigaMotor / BotaoDesligaMotor).</summary>
    private void LeChave()
    {
        bool eletricaDesligada = scriptOnibus != null && !scriptOnibus.onibusLigado;
        if (eletricaDesligada || BotaoDesligaMotor.botaoDesligaMotorTahApertado || Input.GetButton(CyveviaInputConstants.strTurnOffEngine))
        {
            veiculo.data.Set(canalEntrada, idChave, chaveDesliga);
        }
        else if (BotaoLigaMotor.botaoLigaMotorTahApertado || Input.GetButton(CyveviaInputConstants.strTurnOnEngine))
        {
            veiculo.data.Set(canalEntrada, idChave, chavePartida);
        }
        else if (veiculo.data.Get(canalEntrada, idChave) == chavePartida)
        {
            veiculo.data.Set(canalEntrada, idChave, chaveLigado);
        }
    }

    /// <summary>Escreve um valor de 0..1 (ou -1..1) no canal de entrada, em decimos de milesimo.</summary>
    private void Escreve(int id, float valor)
    {
        veiculo.data.Set(canalEntrada, id, Mathf.RoundToInt(valor * 10000f));
    }

    /// <summary>Poe o automatico em N, com o som da marcha.</summary>
    public void TocaMarchaN()
    {
        PoeMarchaAutomatica(marchaN);
    }

    /// <summary>Poe o automatico em D, com o som da marcha.</summary>
    public void TocaMarcha1()
    {
        PoeMarchaAutomatica(marchaD);
    }

    /// <summary>Poe o automatico em R, com o som da marcha.</summary>
    public void TocaMarchaR()
    {
        PoeMarchaAutomatica(marchaR);
    }

    private void PoeMarchaAutomatica(int marcha)
    {
        if (veiculo != null)
        {
            veiculo.data.Set(canalEntrada, idMarchaAutomatica, marcha);
        }
        if (scriptOnibus != null)
        {
            scriptOnibus.TocaSomDeMarchaAuto();
        }
    }
}
