/*
 * Part of a MonoBehaviour that handles control clicks: each handler flips a state flag, plays a
 * feedback sound and relights emissive materials. A climate routine moves temperaturaInterna a
 * small step toward a target on each call. Audio helpers map a ratio or speed onto pitch and
 * volume. Collisions feed counters, and the driver camera's seat offsets are kept in the
 * posicaoMotorista fields. The SetBanco methods update those fields, SalvaBancoPosicoes writes
 * them through CyveviaPrefs, and LoadBancoPosicoes and CentralizaPosicaoRotacaoCameraMotorista
 * apply them to containerCamF1. Many toggles first check onibusLigado and force their flag off, or
 * do nothing, when it is false.
 */
using Cyvevia;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using VehiclePhysics;


namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {

        public enum tipoControleCarro { EVP5, VPPRO };





        #region Variaveis Públicas

        public float speedLimit = 60f;

        public int layerMaskBotoesClicaveis = 8192; //bitmask escondida na editor value //8192 = just layer 13
        public int layerMaskLuzesDoBusao = 1024; //bitmask escondida na editor value //1024 = just layer 10


        Vector3 m_velocity = Vector3.zero;
        Vector3 m_angularVelocity = Vector3.zero;

        public bool tahParado = true;
        public int qtdePortasDireitas = 3;
        public int qtdePortasEsquerdas = 3;

        public float multiplicadorForcaPessoaEntrando = 150f;

        public float speedkmhMax = 120f; //velocidade km/h maxima 
        public float maxGrausGiroVolante = 720f;
        public Vector3 volanteRotacionadoEulerAngles = new Vector3(-60f, 0, 0);
        public bool rotateSteeringWheelOnZ = true;

        private string strNomeDoBusAtual = "";

        public float PNSPDmaxAnguloPonteiro = 249;
        public float PNRPMmaxAnguloPonteiro = 249;
        public float PNRPMmaxRPM = 3200f;

        private float distRenderEspelhoEsq = 40;
        private float distRenderEspelhoDir = 30f;

        private float grausGirarBracoExtEsq = -80f;
        private float grausGirarBracoIntEsq = -80f;
        private float grausGirarLimpadorEsq = -80f;

        private float grausGirarBracoExtDir = -30f;
        private float grausGirarBracoIntDir = -30f;
        private float grausGirarLimpadorDir = -30f;

        private float rotacaoXpadrao = -90;
        private float tempoLimpador = 0.8f;
        private bool limpadorVai = true;


        public bool animarLimpadorEsquerdo = true;
        public bool animarLimpadorDireito = true;

        public float somPortaAbertaVolume = 1f;

        public float intervaloDasSetas = 0.8f;

        #endregion

        #region Variaveis Privadas (hidden)
        [HeaderAttribute("ETC")]

        Color corZero = Color.black;
        Color corMeio = Color.grey;
        Color corBranco = Color.white;
        /// <summary>
        /// Shader property names used by ProcessaMaterialIluminado; the emission scale goes to 1.5
        /// when lit and 0 when dark.
        /// </summary>
        readonly string strSD_EmissionColor = "_EmissionColor";
        readonly string strSD_EmissionMap = "_EmissionMap";
        readonly string strSD_EmissionScaleUI = "_EmissionScaleUI";

        #endregion

        public float maxSpeedToComplain = 70f;
        public float minSpeedToComplain = 20f;

        private enum tiposTexturasAcesas { paradaSolicitada, painel, ponteiros, interior, lampadas, lanternas };

        public Vector3 defaultRotacaoCatracaATU1 = new Vector3(-90, 0, 0);
        public Vector3 sentidoRotacaoCatracaATU1 = new Vector3(0, 0, 1);
        public float forcaRodarCatracaATU1 = -90f;
        public float tempoResetCatracaATU1 = 1f;

        public bool ConfigurarRodasRuntime = true;

        string strTagVeloAlta = "TgVeloAlta";
        string strTagVeloAltaSaiu = "TgVeloAltaSaiu";

        /// <summary>
        /// With onibusLigado false the flag is forced off and no sound plays. Otherwise the flag
        /// flips: a multiplex panel always gets the generic beep, and a plain panel plays the on or
        /// off button sound that matches the new state.
        /// </summary>
        public void ClicouLimpadoresRapidos()
        {
            if (!onibusLigado)
            {
                limpadoresRapidosLigados = false;
                return;
            }

            limpadoresRapidosLigados = !limpadoresRapidosLigados;

            if (temMultiplex)
            {
                TocaSom(ASsomBeepGenerico);

            }
            else if (limpadoresRapidosLigados)
            {
                TocaSom(ASsomLigaBotaoGenerico);
            }
            else
            {
                TocaSom(ASsomDesligaBotaoGenerico);
            }
        }

        /// <summary>
        /// Does nothing at all while onibusLigado is false. Otherwise two sounds play, first the
        /// on/off sound for the new state and then ASsomBotoesFaroisESetas, before LigaDesligaPisca
        /// applies the flag.
        /// </summary>
        public void ClicouPiscaAlerta()
        {
            if (!onibusLigado) { return; }

            piscaAlertaAtivado = !piscaAlertaAtivado;

            if (piscaAlertaAtivado)
            {
                TocaSom(ASsomLigaBotaoGenerico);
            }
            else
            {
                TocaSom(ASsomDesligaBotaoGenerico);
            }
            TocaSom(ASsomBotoesFaroisESetas);
            LigaDesligaPisca();
        }

        /// <summary>
        /// A click while the right flag is set only clears it. Otherwise DesligaTodasAsSetas runs
        /// first, then the flag is set, setaFoiProLado becomes +1 and contadorResetSetas restarts
        /// at 0. Both paths then play the click sound and refresh the light and the animated
        /// indicator.
        /// </summary>
        public void ClicouSetaDireita()
        {
            if (!onibusLigado) { return; }
            if (setaDireitaAtivada)
            {
                setaDireitaAtivada = false;
            }
            else
            {
                DesligaTodasAsSetas();
                setaDireitaAtivada = true;
                setaFoiProLado = 1f;
                contadorResetSetas = 0f;
            }
            TocaSom(ASsomBotoesFaroisESetas);
            LigaDesligaSetaDireita();
            AtualizaSetaAnimada();
        }

        /// <summary>
        /// Mirror of ClicouSetaDireita for the left flag, with setaFoiProLado set to -1.
        /// </summary>
        public void ClicouSetaEsquerda()
        {
            if (!onibusLigado) { return; }
            if (setaEsquerdaAtivada)
            {
                setaEsquerdaAtivada = false;
            }
            else
            {
                DesligaTodasAsSetas();
                setaEsquerdaAtivada = true;
                setaFoiProLado = -1f;
                contadorResetSetas = 0f;
            }
            TocaSom(ASsomBotoesFaroisESetas);
            LigaDesligaSetaEsquerda();
            AtualizaSetaAnimada();
        }

        /// <summary>
        /// Unlike the other toggles this one flips even with onibusLigado false. In that case
        /// ProcessaMaterialIluminado forces acende off, so both materials stay dark.
        /// </summary>
        public void ClicouFreioDeMao()
        {
            freioDeMaoAtivado = !freioDeMaoAtivado;
            if (freioDeMaoAtivado)
            {
                TocaSom(ASsomFreioDeMaoLigando);
            }
            else
            {
                TocaSom(ASsomFreioDeMaoDesLigando);
            }
            ProcessaMaterialIluminado(MAtexPaiFreioMaoLuz, freioDeMaoAtivado, corBranco, imgPainelAceso);
            ProcessaMaterialIluminado(MAtexPaiFreioMaoLuzF1, freioDeMaoAtivado, corBranco, imgPainelAceso);
        }

        /// <summary>
        /// With onibusLigado false the flag is forced off instead of flipped. The click sound and
        /// LigaDesligaFarolAlto still run, so the light is refreshed to off.
        /// </summary>
        public void ClicouFarolAlto()
        {
            if (!onibusLigado) { farolAltoAceso = false; }
            else
            {
                farolAltoAceso = !farolAltoAceso;
            }

            TocaSom(ASsomBotoesFaroisESetas);

            LigaDesligaFarolAlto();
        }
        /// <summary>
        /// Keys are read only while the air-conditioning button is held. GetKeyUp fires once on
        /// release, and the else-if chain handles at most one digit per call.
        /// </summary>
        void ProcessaArCondicionado()
        {
            if (Input.GetButton(CyveviaInputConstants.strAirConditioning))
            {
                if (Input.GetKeyUp(KeyCode.Alpha1)) { ClicouLigaDesligaArCondicionado(); }
                else if (Input.GetKeyUp(KeyCode.Alpha5)) { ClicouArCondicionadoTemperaturaDown(); }
                else if (Input.GetKeyUp(KeyCode.Alpha6)) { ClicouArCondicionadoTemperaturaUp(); }
                else if (Input.GetKeyUp(KeyCode.Alpha9)) { ClicouArCondicionadoVentilador(); }
            }

            // The fan level picks the drift rate per second: 0.005, 0.01 or 0.03. Any other level
            // keeps the previous rate, which starts at 3.
            switch (arCondicionadoNivelVentilador)
            {
                case 0: { velocidadeAjusteTemperatura = 0.005f; } break;
                case 1: { velocidadeAjusteTemperatura = 0.01f; } break;
                case 2: { velocidadeAjusteTemperatura = 0.03f; } break;
            }

            if (arCondicionadoLigado)
            {
                AjustaTemperatura(temperaturaInterna, temperaturaAlvo);
            }
            else
            {
                // With the system off, the cabin drifts toward 3 above
                // MEPCONTROL.temperaturaExterna.
                temperaturaInternaNatural = MEPCONTROL.temperaturaExterna + 3;
                AjustaTemperatura(temperaturaInterna, temperaturaInternaNatural);
            }
        }

        /// <summary>
        /// Moves temperaturaInterna one rate-times-deltaTime step toward alvo. The truncating int
        /// cast makes the stop point one-sided: with alvo 25, an interior of 25.9 truncates to 25
        /// and holds, while 24.9 truncates to 24 and keeps rising until it reaches 25.0.
        /// </summary>
        void AjustaTemperatura(float atual, float alvo)
        {
            if ((int)(temperaturaInterna) < alvo)
            {
                temperaturaInterna += velocidadeAjusteTemperatura * Time.deltaTime;
            }
            else if ((int)(temperaturaInterna) > alvo)
            {
                temperaturaInterna -= velocidadeAjusteTemperatura * Time.deltaTime;
            }
            // Keeps the interior within 15 of the outside value; for example, with 25 outside the
            // range is 10 to 40.
            temperaturaInterna = Mathf.Clamp(temperaturaInterna, MEPCONTROL.temperaturaExterna - 15, MEPCONTROL.temperaturaExterna + 15);
        }

        /// <summary>
        /// Target changed by the up and down handlers, held between 15 and 28.
        /// </summary>
        public int temperaturaAlvo = 25;
        private float velocidadeAjusteTemperatura = 3;

        /// <summary>
        /// Switches the system on first if it is off, then returns early unless both fan sounds
        /// exist. The level cycles 0, 1, 2, 0: level 1 arms the first loop, level 2 the second, and
        /// level 0 neither. Both sources are stopped whatever the new level is.
        /// </summary>
        public void ClicouArCondicionadoVentilador()
        {
            if (!arCondicionadoLigado) { ClicouLigaDesligaArCondicionado(); }
            if (!temSomArCondicionado1 || !temSomArCondicionado2) { return; }
            TocaSom(ASsomBeepGenerico);
            arCondicionadoNivelVentilador++;
            if (arCondicionadoNivelVentilador > 2) { arCondicionadoNivelVentilador = 0; }
            switch (arCondicionadoNivelVentilador)
            {
                case 0:
                    {
                        ehPraTocarArCondicionado1 = false;
                        ehPraTocarArCondicionado2 = false;
                    }
                    break;
                case 1:
                    {
                        ehPraTocarArCondicionado1 = true;
                        ehPraTocarArCondicionado2 = false;
                    }
                    break;
                case 2:
                    {
                        ehPraTocarArCondicionado1 = false;
                        ehPraTocarArCondicionado2 = true;
                    }
                    break;
            }
            try
            {
                StopAudio(ASsomArCondicionado1);
                StopAudio(ASsomArCondicionado2);
            } catch { }

            // Cancelling before Invoke restarts the 0.8 s timer on each click, so the fan level
            // stays on screen until 0.8 s after the last click. The target display is hidden
            // meanwhile.
            CancelInvoke("ResetaArCondTelaVelocidade");
            arCondicionadoTelaMostraVelocidade = true;
            arCondicionadoTelaMostraAlvo = false;
            Invoke("ResetaArCondTelaVelocidade", 0.8f);
        }

        /// <summary>
        /// Ignored while the system is off. Lowers the target by one, with a floor of 15, and shows
        /// it for 3 s, restarting the timer on every click.
        /// </summary>
        private void ClicouArCondicionadoTemperaturaDown()
        {
            if (!arCondicionadoLigado) { return; }
            TocaSom(ASsomBeepGenerico);
            temperaturaAlvo--;
            if (temperaturaAlvo <= 15) { temperaturaAlvo = 15; }
            CancelInvoke("ResetaArCondTelaAlvo");
            arCondicionadoTelaMostraAlvo = true;
            arCondicionadoTelaMostraVelocidade = false;
            Invoke("ResetaArCondTelaAlvo", 3f);
        }

        /// <summary>
        /// Same as the down handler, but it raises the target with a ceiling of 28.
        /// </summary>
        private void ClicouArCondicionadoTemperaturaUp()
        {
            if (!arCondicionadoLigado) { return; }
            TocaSom(ASsomBeepGenerico);
            temperaturaAlvo++;
            if (temperaturaAlvo >= 28){ temperaturaAlvo = 28; }
            CancelInvoke("ResetaArCondTelaAlvo");
            arCondicionadoTelaMostraAlvo = true;
            arCondicionadoTelaMostraVelocidade = false;
            Invoke("ResetaArCondTelaAlvo", 3f);
        }

        private void ResetaArCondTelaAlvo()
        {
            arCondicionadoTelaMostraAlvo = false;
        }

        private void ResetaArCondTelaVelocidade()
        {
            arCondicionadoTelaMostraVelocidade = false;
        }

        /// <summary>
        /// With onibusLigado true the system flips, and switching off also clears the fan level and
        /// sounds. With it false, any click forces a full shutdown.
        /// </summary>
        private void ClicouLigaDesligaArCondicionado()
        {
            if (onibusLigado)
            {
                TocaSom(ASsomBeepGenerico);
                arCondicionadoLigado = !arCondicionadoLigado;
                if (!arCondicionadoLigado)
                {
                    DesligaArCondicionadoAgora();
                }
            }
            else
            {
                DesligaArCondicionadoAgora();
            }
        }

        /// <summary>
        /// Leaves fan level 0 with both loops disarmed. The empty catch swallows any exception from
        /// the two stops.
        /// </summary>
        private void DesligaArCondicionadoAgora()
        {
            arCondicionadoLigado = false;
            arCondicionadoNivelVentilador = 0;
            ehPraTocarArCondicionado1 = false;
            ehPraTocarArCondicionado2 = false;
            try
            {
                StopAudio(ASsomArCondicionado1);
                StopAudio(ASsomArCondicionado2);
            } catch { }
        }

        /// <summary>
        /// Same pattern as ClicouFarolAlto, applied to farolBaixoAceso and LigaDesligaFarolBaixo.
        /// </summary>
        public void ClicouFarolBaixo()
        {
            if (!onibusLigado) { farolBaixoAceso = false; }
            else
            {
                farolBaixoAceso = !farolBaixoAceso;
            }
            TocaSom(ASsomBotoesFaroisESetas);

            LigaDesligaFarolBaixo();
        }

        /// <summary>
        /// With onibusLigado false the flag is forced off without a sound. Otherwise it flips with
        /// the same sound choice as ClicouLimpadoresRapidos. LigaDesligaLuzInterna(1) runs in both
        /// cases.
        /// </summary>
        public void ClicouLuzInterna1()
        {
            if (!onibusLigado) { luzInterna1Ativada = false; }
            else
            {
                luzInterna1Ativada = !luzInterna1Ativada;
                if (temMultiplex)
                {
                    TocaSom(ASsomBeepGenerico);

                }
                else if (luzInterna1Ativada)
                {
                    TocaSom(ASsomLigaBotaoGenerico);
                }
                else
                {
                    TocaSom(ASsomDesligaBotaoGenerico);
                }
            }

            LigaDesligaLuzInterna(1);
        }
        /// <summary>
        /// Identical to ClicouLuzInterna1, using luzInterna2Ativada and index 2.
        /// </summary>
        public void ClicouLuzInterna2()
        {
            if (!onibusLigado) { luzInterna2Ativada = false; }
            else
            {
                luzInterna2Ativada = !luzInterna2Ativada;
                if (temMultiplex)
                {
                    TocaSom(ASsomBeepGenerico);

                }
                else if (luzInterna2Ativada)
                {
                    TocaSom(ASsomLigaBotaoGenerico);
                }
                else
                {
                    TocaSom(ASsomDesligaBotaoGenerico);
                }
            }

            LigaDesligaLuzInterna(2);
        }

        /// <summary>
        /// Identical to ClicouLuzInterna1, using luzInterna3Ativada and index 3.
        /// </summary>
        public void ClicouLuzInterna3()
        {
            if (!onibusLigado) { luzInterna3Ativada = false; }
            else
            {
                luzInterna3Ativada = !luzInterna3Ativada;
                if (temMultiplex)
                {
                    TocaSom(ASsomBeepGenerico);

                }
                else if (luzInterna3Ativada)
                {
                    TocaSom(ASsomLigaBotaoGenerico);
                }
                else
                {
                    TocaSom(ASsomDesligaBotaoGenerico);
                }
            }

            LigaDesligaLuzInterna(3);
        }


        /// <summary>
        /// TocaCampainha plays only when switching on. The same on/off state then goes to five
        /// materials, three light objects and the multiplex screen. The two try blocks are
        /// separate, so an exception in the first pair does not skip objluzParadaSolicitadaF1.
        /// </summary>
        public void LigaParadaSolicitada(bool ehPraLigar)
        {
            if (ehPraLigar)
            {
                TocaCampainha();
            }

            ProcessaMaterialIluminado(MAtexPaiParadaSolicitada, ehPraLigar, corBranco, imgPainelAceso);
            ProcessaMaterialIluminado(MAtexObjParadaSolicitada, ehPraLigar, corBranco, imgParadaSolicitadaAcesa);
            ProcessaMaterialIluminado(MAtexObjParadaSolicitadaT1, ehPraLigar, corBranco, imgParadaSolicitadaAcesa);

            ProcessaMaterialIluminado(MAtexPaiParadaSolicitadaF1, ehPraLigar, corBranco, imgPainelAceso);
            ProcessaMaterialIluminado(MAtexObjParadaSolicitadaF1, ehPraLigar, corBranco, imgParadaSolicitadaAcesa);

            try
            {
                objluzParadaSolicitada.SetActive(ehPraLigar);
                objluzParadaSolicitadaT1.SetActive(ehPraLigar);
            }
            catch { }

            try
            {
                objluzParadaSolicitadaF1.SetActive(ehPraLigar);
            }
            catch { }

            AcendeMultiplex(multiTelaParadaSolicitada, ehPraLigar);
        }


        /// <summary>
        /// When terceirizarAnimacoes is set, it only logs an error and changes nothing. With
        /// onibusLigado false, it goes dark whatever acende says. Lit sets the emission color and
        /// uses texturaAcesa as the emission map, falling back to the material's main texture, with
        /// scale 1.5. Dark sets black and scale 0 but leaves the emission map as it was.
        /// </summary>
        void ProcessaMaterialIluminado(Material materialPraAcender, bool acende, Color corOuIntensidade, Texture texturaAcesa = null)
        {
            if (terceirizarAnimacoes)
            {
                Debug.LogError("ProcessaMaterialIluiminado esta sendo chamado qd nao deveria! Animacoes terceirizadas!");
                return;
            }

            if (!onibusLigado) { acende = false; }

            try
            {
                if (acende)
                {
                    materialPraAcender.SetColor(strSD_EmissionColor, corOuIntensidade);
                    if (texturaAcesa == null)
                    {
                        texturaAcesa = materialPraAcender.mainTexture;
                    }
                    materialPraAcender.SetTexture(strSD_EmissionMap, texturaAcesa);
                    materialPraAcender.SetFloat(strSD_EmissionScaleUI, 1.5f);
                }
                else
                {
                    materialPraAcender.SetColor(strSD_EmissionColor, corZero);
                    materialPraAcender.SetFloat(strSD_EmissionScaleUI, 0);
                }
            }
            catch { }
        }
        void StopAudio(AudioSource audio)
        {
            if (audio != null)
            {
                audio.Stop();
            }
        }

        /// <summary>
        /// Maps ratio linearly onto pitch and volume; for example, ratio 0.5 with pitch 0.8 to 1.2
        /// gives 1.0. Mathf.Lerp clamps ratio to 0..1. The source is started if idle and set to
        /// loop.
        /// </summary>
        void ProcessContinuousAudio(AudioSource audio, float ratio = 1, float minPitch = 1, float maxPitch = 1, float minVolume = 1, float maxVolume = 1)
        {
            if (audio == null) { return; }
            audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
            audio.volume = Mathf.Lerp(minVolume, maxVolume, ratio);
            if (!audio.isPlaying) { audio.Play(); }
            audio.loop = true;
        }

        /// <summary>
        /// Same as ProcessContinuousAudio but leaves the volume untouched.
        /// </summary>
        void ProcessContinuousAudioPitch(AudioSource audio, float ratio = 1, float minPitch = 1, float maxPitch = 1)
        {
            if (audio == null) { return; }
            audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
            if (!audio.isPlaying) { audio.Play(); }
            audio.loop = true;
        }

        /// <summary>
        /// Eases the volume toward the target by a frame-scaled fraction, choosing the up or down
        /// rate by direction. At 60 fps with rate 6, it covers 10% of the gap per frame. It reads
        /// audio.volume without a null check, so callers must pass a source.
        /// </summary>
        void ProcessVolume(AudioSource audio, float volume, float changeRateUp, float changeRateDown)
        {
            float rate = volume > audio.volume ? changeRateUp : changeRateDown;
            audio.volume = Mathf.Lerp(audio.volume, volume, Time.deltaTime * rate);
        }

        /// <summary>
        /// There are three speed bands. Below cutoutSpeed the source stops. Between cutoutSpeed and
        /// minSpeed, pitch rises from cutoutPitch to minPitch and volume fades in from 0. Above
        /// minSpeed both run toward their max values, held once speed passes maxSpeed. For example,
        /// with cutout 5, min 10 and speed 7.5, the factor is 0.5, so the volume is half of
        /// minVolume.
        /// </summary>
        void ProcessSpeedBasedAudio(AudioSource audio, float speed, float cutoutSpeed, float minSpeed, float maxSpeed, float cutoutPitch, float minPitch, float maxPitch, float minVolume, float maxVolume)
        {
            if (audio == null) { return; }
            if (speed < cutoutSpeed)
            {
                if (audio.isPlaying) { audio.Stop(); }
            }
            else
            {
                if (speed < minSpeed)
                {
                    var factor = Mathf.InverseLerp(cutoutSpeed, minSpeed, speed);
                    audio.pitch = Mathf.Lerp(cutoutPitch, minPitch, factor);
                    audio.volume = Mathf.Lerp(0.0f, minVolume, factor);
                }
                else
                {
                    var factor = Mathf.InverseLerp(minSpeed, maxSpeed, speed);
                    audio.pitch = Mathf.Lerp(minPitch, maxPitch, factor);
                    audio.volume = Mathf.Lerp(minVolume, maxVolume, factor);
                }

                if (!audio.isPlaying) { audio.Play(); }
                audio.loop = true;
            }
        }


        /// <summary>
        /// A collider tagged AIBus adds to reclamacaoBatidaCarros and starts the push coroutine.
        /// Any other collision only increments reclamacaoBatidaGenerica.
        /// </summary>
        void OnCollisionEnter(Collision other)
        {
            if (other.collider.CompareTag("AIBus")) { reclamacaoBatidaCarros++;
                StartCoroutine(AplicaForcaColisao(other));
                return;
            }
            reclamacaoBatidaGenerica++;
        }

        /// <summary>
        /// Waits for the next physics step, then pushes the other body at each contact point along
        /// the contact normal. The force is relative speed times 100, so 3 m/s gives 300 per
        /// contact. A missing Rigidbody throws inside the try, and that contact is skipped.
        /// </summary>
        IEnumerator AplicaForcaColisao(Collision c)
        {
            yield return new WaitForFixedUpdate();

            for (int j = 0; j < c.contacts.Length; j++)
            {

                try
                {
                    Debug.DrawRay(c.contacts[j].point, c.contacts[j].normal, Color.white);
                    c.collider.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(c.contacts[j].normal * c.relativeVelocity.magnitude * 100, c.contacts[j].point);
                }
                catch { }
            }
            yield return null;
        }

        /// <summary>
        /// Counts a speeding fine, logs both speeds at error level and plays the beep.
        /// </summary>
        public void AplicaMultaVelocidadeAlta(int permitida, int identificada)
        {
            reclamacaoMultasVelocidade++;
            Debug.LogError("Multa por velocidade! Permitida: " + permitida + " - Identificada: " + identificada);
            TocaSom(ASsomBeepGenerico);
        }
        /// <summary>
        /// Each call yaws the container 0.5 degrees: positive sentido turns negative, and zero or
        /// negative turns positive. What gets stored is the local rotation's quaternion y
        /// component, not an angle, and the centring, saving and loading methods reuse it.
        /// </summary>
        public void SetBancoGiroHoriozntal(int sentido)
        {
            float spinSpeed = 0;
            if (sentido > 0)
            {
                spinSpeed = -0.5f;
            }
            else
            {
                spinSpeed = 0.5f;
            }
            containerCamF1.Rotate(new Vector3(0, spinSpeed, 0), Space.Self);
            posicaoMotoristaRotY = containerCamF1.localRotation.y;
        }

        /// <summary>
        /// Same as the horizontal method but pitches about local X, storing the quaternion x
        /// component.
        /// </summary>
        public void SetBancoGiroVertical(int sentido)
        {
            float spinSpeed = 0;
            if (sentido > 0)
            {
                spinSpeed = -0.5f;
            }
            else
            {
                spinSpeed = 0.5f;
            }
            containerCamF1.Rotate(new Vector3(spinSpeed, 0, 0), Space.Self);
            posicaoMotoristaRotX = containerCamF1.localRotation.x;
        }

        /// <summary>
        /// Puts the container back at the saved offsets and resets the inner camera's local
        /// transform to identity.
        /// </summary>
        public void CentralizaPosicaoRotacaoCameraMotorista()
        {
            Vector3 centralizePos = Vector3.zero;
            centralizePos.x = posicaoMotoristaPosX;
            centralizePos.y = posicaoMotoristaPosY;
            centralizePos.z = posicaoMotoristaPosZ;
            containerCamF1.localPosition = centralizePos;
            posicaoCamF1.localPosition = Vector3.zero;

            Quaternion centralizeRot = Quaternion.identity;
            // x and y come from saved quaternion components; z stays 0 and w makes it unit again.
            centralizeRot.x = posicaoMotoristaRotX;
            centralizeRot.y = posicaoMotoristaRotY;
            centralizeRot.w = CyveviaUtils.QuaternionW(posicaoMotoristaRotX, posicaoMotoristaRotY);
            containerCamF1.localRotation = centralizeRot;
            posicaoCamF1.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Moves 0.05 sideways per unit of sentido. The compound assignment updates the field and
        /// the copied vector together, and the final read stores back what the Transform actually
        /// holds.
        /// </summary>
        public void SetBancoLados(int sentido)
        {
            Vector3 posCam = containerCamF1.localPosition;
            posCam.x = posicaoMotoristaPosX += sentido * 0.05f;
            containerCamF1.localPosition = posCam;
            posicaoMotoristaPosX = containerCamF1.localPosition.x;

        }

        /// <summary>
        /// Adds sentido to the interior FOV and reapplies it. If either step throws, the FOV resets
        /// to the default and is applied again.
        /// </summary>
        public void SetBancoAjusteFOV(int sentido)
        {
            try
            {
                MEPCONTROL.tempFOVinterior += sentido;
                scriptMobileControls.SetFovInterno();
            }
            catch
            {
                MEPCONTROL.tempFOVinterior = MEPCONTROL.defaultFOVinterior;
                scriptMobileControls.SetFovInterno();
            }
        }
        /// <summary>
        /// Same 0.05 step as SetBancoLados, on local Z.
        /// </summary>
        public void SetBancoFrenteTras(int sentido)
        {

            Vector3 posCam = containerCamF1.localPosition;
            posCam.z = posicaoMotoristaPosZ += sentido * 0.05f;
            containerCamF1.localPosition = posCam;
            posicaoMotoristaPosZ = containerCamF1.localPosition.z;
        }

        /// <summary>
        /// Same 0.05 step as SetBancoLados, on local Y.
        /// </summary>
        public void SetBancoCimaBaixo(int sentido)
        {

            Vector3 posCam = containerCamF1.localPosition;
            posCam.y = posicaoMotoristaPosY += sentido * 0.05f;
            containerCamF1.localPosition = posCam;
            posicaoMotoristaPosY = containerCamF1.localPosition.y;
        }



        /// <summary>
        /// Keys combine the GameObject name with a suffix, so objects with different names keep
        /// separate seat values. SaveNow runs after all seven writes.
        /// </summary>
        public void SalvaBancoPosicoes()
        {
            CyveviaPrefs.SetFloat(gameObject.name + "_fovInt", MEPCONTROL.tempFOVinterior);
            CyveviaPrefs.SetFloat(gameObject.name + "_fovExt", MEPCONTROL.tempFOVexterior);
            CyveviaPrefs.SetFloat(gameObject.name + "_posX", posicaoMotoristaPosX);
            CyveviaPrefs.SetFloat(gameObject.name + "_posY", posicaoMotoristaPosY);
            CyveviaPrefs.SetFloat(gameObject.name + "_posZ", posicaoMotoristaPosZ);
            CyveviaPrefs.SetFloat(gameObject.name + "_rotX", posicaoMotoristaRotX);
            CyveviaPrefs.SetFloat(gameObject.name + "_rotY", posicaoMotoristaRotY);
            CyveviaPrefs.SaveNow();
        }

        /// <summary>
        /// Zeroes both camera transforms and the offsets and restores the default FOVs. Saving and
        /// then loading makes the stored prefs, the slider and the applied FOV agree with the
        /// reset.
        /// </summary>
        public void ResetBancoPosicoes()
        {
            containerCamF1.localPosition = Vector3.zero;
            containerCamF1.localRotation = Quaternion.identity;
            posicaoCamF1.localPosition = Vector3.zero;
            posicaoCamF1.localRotation = Quaternion.identity;

            MEPCONTROL.tempFOVinterior = MEPCONTROL.defaultFOVinterior;
            MEPCONTROL.tempFOVexterior = MEPCONTROL.defaultFOVexterior;
            posicaoMotoristaPosX = 0;
            posicaoMotoristaPosY = 0;
            posicaoMotoristaPosZ = 0;
            posicaoMotoristaRotX = 0;
            posicaoMotoristaRotY = 0;

            SalvaBancoPosicoes();
            LoadBancoPosicoes();
        }

        /// <summary>
        /// Reads each value with a fallback: the FOV defaults, or 0 for the offsets. The slider is
        /// set only when its value differs. The container pose is then rebuilt the same way as in
        /// the centring method, leaving posicaoCamF1 alone. One try covers everything, so a failure
        /// partway leaves the later fields unchanged.
        /// </summary>
        public void LoadBancoPosicoes()
        {
            try
            {
                MEPCONTROL.tempFOVinterior = CyveviaPrefs.GetFloat(gameObject.name + "_fovInt", MEPCONTROL.defaultFOVinterior);
                MEPCONTROL.tempFOVexterior = CyveviaPrefs.GetFloat(gameObject.name + "_fovExt", MEPCONTROL.defaultFOVexterior);
                if (CyveviaMobileControls.instance.sliderFovExterno.value != MEPCONTROL.tempFOVexterior) { CyveviaMobileControls.instance.sliderFovExterno.value = MEPCONTROL.tempFOVexterior; }
                scriptMobileControls.SetFovInterno();
                posicaoMotoristaPosX = CyveviaPrefs.GetFloat(gameObject.name + "_posX", 0);
                posicaoMotoristaPosY = CyveviaPrefs.GetFloat(gameObject.name + "_posY", 0);
                posicaoMotoristaPosZ = CyveviaPrefs.GetFloat(gameObject.name + "_posZ", 0);
                posicaoMotoristaRotX = CyveviaPrefs.GetFloat(gameObject.name + "_rotX", 0);
                posicaoMotoristaRotY = CyveviaPrefs.GetFloat(gameObject.name + "_rotY", 0);

                Vector3 centralizePos = Vector3.zero;
                centralizePos.x = posicaoMotoristaPosX;
                centralizePos.y = posicaoMotoristaPosY;
                centralizePos.z = posicaoMotoristaPosZ;
                containerCamF1.localPosition = centralizePos;

                Quaternion centralizeRot = Quaternion.identity;
                centralizeRot.x = posicaoMotoristaRotX;
                centralizeRot.y = posicaoMotoristaRotY;
                centralizeRot.w = CyveviaUtils.QuaternionW(posicaoMotoristaRotX, posicaoMotoristaRotY);
                containerCamF1.localRotation = centralizeRot;
            }
            catch { }

        }

        #region AJEITA STEERING HELP
        /// <summary>
        /// MEPCONTROL.usarSteeringHelp chooses assisted or disabled mode, and the argument chooses
        /// a help ratio of 0.7 or 0.4. The same settings go to scriptDirigivelVPTracao when
        /// usarScriptDirigivelTracao is set. A null scriptDirigivelVP returns before that second
        /// part is reached.
        /// </summary>
        public void AjeitaSteeringHelp(bool ehPraCorrigirMais)
        {
            if (scriptDirigivelVP == null) { return; }
            try
            {
                if (MEPCONTROL.usarSteeringHelp)
                {
                    scriptDirigivelVP.steeringAids.helpMode = VehiclePhysics.SteeringAids.HelpMode.AssistedSteerAngle;
                }
                else
                {
                    scriptDirigivelVP.steeringAids.helpMode = VehiclePhysics.SteeringAids.HelpMode.Disabled;
                }

                if (ehPraCorrigirMais)
                {
                    scriptDirigivelVP.steeringAids.helpRatio = 0.7f;
                }
                else
                {
                    scriptDirigivelVP.steeringAids.helpRatio = 0.4f;
                }
            }
            catch { }

            if (usarScriptDirigivelTracao)
            {
                if (scriptDirigivelVPTracao == null) { return; }

                try
                {
                    if (MEPCONTROL.usarSteeringHelp)
                    {
                        scriptDirigivelVPTracao.steeringAids.helpMode = VehiclePhysics.SteeringAids.HelpMode.AssistedSteerAngle;
                    }
                    else
                    {
                        scriptDirigivelVPTracao.steeringAids.helpMode = VehiclePhysics.SteeringAids.HelpMode.Disabled;
                    }

                    if (ehPraCorrigirMais)
                    {
                        scriptDirigivelVPTracao.steeringAids.helpRatio = 0.7f;
                    }
                    else
                    {
                        scriptDirigivelVPTracao.steeringAids.helpRatio = 0.4f;
                    }

                }
                catch { }
            }
        }
        #endregion


        /// <summary>
        /// Static, so the value is shared by every instance of the class.
        /// </summary>
        public static bool podeReclamarVelocidadeAlta = true;
        public static bool podeReclamarVelocidadeBaixa = true;
    }
}
