using UnityEngine;

namespace EVP
{
    /// <summary>
    /// A entrada do EVP (Edy's Vehicle Physics) do onibus: le os eixos e botoes de
    /// CyveviaInputConstants (volante, acelerador, freio, buzina) e passa pro VehicleController
    /// do mesmo objeto. O freio de mao e a marcha vem do onibus (freioDeMaoAtivado, NDR):
    /// em N ou com o motor desligado o acelerador nao chega nas rodas, em R ele vai pra tras.
    /// O volante lido vai pro CyveviaMobileControls.inputVolante, que o onibus le pras setas.
    /// </summary>
    public class VehicleStandardInputCyvevia : MonoBehaviour
    {
        /// <summary>O veiculo que recebe a entrada.</summary>
        public VehicleController target;

        /// <summary>A entrada atual: volante -1 a 1, pedais 0 a 1.</summary>
        public float steerInput;
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;

        /// <summary>O onibus, de onde vem o freio de mao.</summary>
        private Cyvevia.CYVEVIAControlesBus scriptOnibus;

        private void Awake()
        {
            if (target == null)
            {
                target = GetComponent<VehicleController>();
            }
            scriptOnibus = GetComponent<Cyvevia.CYVEVIAControlesBus>();
        }

        private void Update()
        {
            steerInput = LeVolante(steerInput);
            if (!EhControleDaTela())
            {
                CyveviaMobileControls.inputVolante = steerInput;
            }
            throttleInput = EixoOuBotao(CyveviaInputConstants.strJoyThrottle, CyveviaInputConstants.strKeyThrottle);
            brakeInput = EixoOuBotao(CyveviaInputConstants.strJoyBrake, CyveviaInputConstants.strKeyBrake);
            handbrakeInput = (scriptOnibus != null && scriptOnibus.freioDeMaoAtivado) ? 1f : 0f;
            if (scriptOnibus != null)
            {
                if (!scriptOnibus.motorLigado || scriptOnibus.NDR == 0)
                {
                    throttleInput = 0f;
                }
                else if (scriptOnibus.NDR == 2)
                {
                    throttleInput = -throttleInput;
                }
                scriptOnibus.TocaBuzina(Input.GetButton(CyveviaInputConstants.strHorn));
            }

            if (target != null)
            {
                target.steerInput = steerInput;
                target.throttleInput = throttleInput;
                target.brakeInput = brakeInput;
                target.handbrakeInput = handbrakeInput;
            }
        }

        /// <summary>Volante: o da tela nos esquemas de tela, senao o eixo do volante, senao as teclas.</summary>
        private static float LeVolante(float atual)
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

        /// <summary>Se o esquema escolhido e um dos controles da tela (setas, tilt, volante na tela).</summary>
        private static bool EhControleDaTela()
        {
            CyveviaMobileControls.tdsControles esquema = CyveviaMobileControls.tipoControleEscolhido;
            return esquema == CyveviaMobileControls.tdsControles.setasNaTela
                || esquema == CyveviaMobileControls.tdsControles.tilt2
                || esquema == CyveviaMobileControls.tdsControles.volante3;
        }

        /// <summary>O maior entre o eixo do joystick (0 a 1) e o botao do teclado (0 ou 1).</summary>
        private static float EixoOuBotao(string eixo, string botao)
        {
            float valor = Mathf.Clamp01(Input.GetAxis(eixo));
            if (Input.GetButton(botao))
            {
                valor = 1f;
            }
            return valor;
        }
    }
}
