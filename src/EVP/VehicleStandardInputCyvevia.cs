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
            steerInput = VPStandardInputCyvevia.LeVolante(steerInput);
            if (!VPStandardInputCyvevia.EhControleDaTela())
            {
                CyveviaMobileControls.inputVolante = steerInput;
            }
            throttleInput = VPStandardInputCyvevia.EixoOuBotao(CyveviaInputConstants.strJoyThrottle, CyveviaInputConstants.strKeyThrottle);
            brakeInput = VPStandardInputCyvevia.EixoOuBotao(CyveviaInputConstants.strJoyBrake, CyveviaInputConstants.strKeyBrake);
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
    }
}
