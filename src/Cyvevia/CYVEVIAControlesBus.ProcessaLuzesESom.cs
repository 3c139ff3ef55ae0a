/*
 * Drives the bus's per-frame visual and audio details: the outer left wiper swing, brake, reverse,
 * battery and air-conditioning lamps, turn-signal and hazard blinking, the automatic selector's
 * D/N/R display, exhaust smoke, the multiplex panel, and looped engine, brake-scrape, body-rattle,
 * passenger and air-conditioning sounds. The Processa* methods read shared fields such as
 * onibusLigado, motorLigado, busFreio, busAcelerador, speedkmh, NDR and the turn-signal flags.
 * They push these into GameObjects, into materials through ProcessaMaterialIluminado, and into
 * audio sources through ProcessContinuousAudio and StopAudio. ProcessaLuzesLentas refreshes
 * temPortaAberta, and ProcessaSom and CobradorAvisaQueDesceuTodoMundo read whatever value it last
 * stored. The public Clicou* and TocaSom* methods are input entry points that flip state or play
 * one-shot sounds. Many engine calls sit in empty catch blocks, so a missing object or component
 * skips that step silently instead of stopping the frame.
 */
using System;
using Cyvevia;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {
        /// <summary>
        /// Swings the outer left wiper arm with a counter that rises while tiktakLimpador is true
        /// until it reaches tempoLimpador, then falls back to zero, flipping the stroke at each
        /// end. Each frame the arm's local rotation is slerped part of the way toward the current
        /// stroke's target, so the arm eases toward each end pose instead of snapping to it.
        /// </summary>
        private void ProcessaLimpadores()
        {
            bool ehLimpadorDuplo = true;
            if (tiktakLimpador)
            {
                // Outward stroke: the counter adds real seconds, so with tempoLimpador = 1 the
                // phase flips after about one second, roughly 60 frames at 60 fps.
                contadorTmepoLimpador += Time.deltaTime;
                if (contadorTmepoLimpador >= tempoLimpador)
                {
                    tiktakLimpador = false;
                }

                if (ehLimpadorDuplo)
                {
                    // Outward target keeps the rest pose's X and Z angles and turns Y to
                    // grausGirarBracoExtEsq.
                    targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(rotacaoXpadrao, grausGirarBracoExtEsq,
                        rotacaoZpadrao);
                }
                else
                {
                    targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(0, 0, 0);
                }

                // The slerp factor is tempoLimpador * deltaTime, so tempoLimpador also sets the
                // easing speed. For example, tempoLimpador = 2 at deltaTime 0.016 covers about
                // 3.2% of the remaining angle this frame. The arm approaches the target gradually
                // rather than at a fixed angular speed.
                bracoLimpadorExternoEsq.transform.localRotation = Quaternion.Slerp(
                    bracoLimpadorExternoEsq.transform.localRotation,
                    targetRotBracoLimpadorEsquerdoExt, tempoLimpador * Time.deltaTime);
            }
            else
            {
                // Return stroke: the counter runs back down at the same rate, so both strokes last
                // about tempoLimpador seconds before tiktakLimpador flips again.
                contadorTmepoLimpador -= Time.deltaTime;
                if (contadorTmepoLimpador <= 0)
                {
                    tiktakLimpador = true;
                }

                if (ehLimpadorDuplo)
                {
                    // Return target is the rest pose built from the three padrao angles.
                    targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(rotacaoXpadrao, rotacaoYpadrao, rotacaoZpadrao);
                }
                else
                {
                    targetRotBracoLimpadorEsquerdoExt = Quaternion.Euler(0, 0, 0);
                }

                bracoLimpadorExternoEsq.transform.localRotation = Quaternion.Slerp(
                    bracoLimpadorExternoEsq.transform.localRotation,
                    targetRotBracoLimpadorEsquerdoExt, tempoLimpador * Time.deltaTime);
            }
        }

        /// <summary>
        /// Updates indicators that do not need to blink. It cancels a turn signal when the steering
        /// input crosses zero and refreshes the door-open flag. It then sets the brake, reverse,
        /// battery and air-conditioning lamps along with the reverse beeper and the door-open
        /// chime. The whole body sits in one outer try/catch, so an exception in any step skips
        /// every later step for that call.
        /// </summary>
        private void ProcessaLuzesLentas()
        {
            //VERIFICANDO SETA
            try
            {
                // Automatic signal cancelling is skipped entirely while the hazard lights are on,
                // so hazards are never cleared by steering.
                if (!piscaAlertaAtivado)
                {
                    if (CyveviaMobileControls.tipoControleEscolhido != CyveviaMobileControls.tdsControles.volante3
                        || CyveviaMobileControls.tipoControleEscolhido != CyveviaMobileControls.tdsControles.tilt2
                        || CyveviaMobileControls.tipoControleEscolhido != CyveviaMobileControls.tdsControles.setasNaTela
                        || CyveviaMobileControls.tipoControleEscolhido != CyveviaMobileControls.tdsControles.teclado
                        || CyveviaMobileControls.tipoControleEscolhido != CyveviaMobileControls.tdsControles.tecladoNumerico)
                    {
                        // Self-cancelling works by comparing the sign of this call's steering
                        // value with the previous call's. For example, with the right signal on, a
                        // previous value of 0.4 and a current value of -0.1 request a reset. Both
                        // values must be non-zero with opposite signs, so a sample of exactly 0 on
                        // either side does not count as a crossing.
                        valorInputVolanteAtual = CyveviaMobileControls.inputVolante;
                        if (setaDireitaAtivada)
                        {
                            if (valorInputVolanteAtual < 0 && valorInputVolanteAnterior > 0)
                            {
                                temQueResetarSetasPqDoVolante = true;
                            }
                        }

                        if (setaEsquerdaAtivada)
                        {
                            if (valorInputVolanteAtual > 0 && valorInputVolanteAnterior < 0)
                            {
                                temQueResetarSetasPqDoVolante = true;
                            }
                        }

                        // The flag is cleared before DesligaTodasAsSetas so the reset runs once
                        // per detected crossing.
                        if (temQueResetarSetasPqDoVolante)
                        {
                            temQueResetarSetasPqDoVolante = false;
                            DesligaTodasAsSetas();
                        }


                        // Stored as the previous value for the next call's sign comparison.
                        valorInputVolanteAnterior = CyveviaMobileControls.inputVolante;
                    }
                }

                //PORTAS
                temPortaAberta = scritptPortas.TemAlgumaPortaAberta();

                //VERIFICANDO LUZ DE FREIO

                luzDeFreioMaisForteAtivada = busFreio > 0.01f;
                // A brake value of 0.01 or less counts as released.
                if (luzDeFreioMaisForteAtivada)
                {
                    // The brake light object may be unassigned; the empty catch lets the material
                    // updates below still run.
                    try
                    {
                        objluzFreio.SetActive(true);
                    }
                    catch
                    {
                    }


                    // While braking, every brake lamp material is lit in white, including the
                    // second lamp of each pair (…2, …2T1, …2F1). The panel brake icon switches to
                    // the lit panel image.
                    ProcessaMaterialIluminado(MAtexObjSetasFreio, true, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreio2, true, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreioT1, true, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreio2T1, true, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreioF1, true, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreio2F1, true, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexPaiFreio, true, corBranco, imgPainelAceso);
                }
                else
                {
                    try
                    {
                        objluzFreio.SetActive(false);
                    }
                    catch
                    {
                    }

                    // Released brake: the first lamp of each pair (base, T1, F1) stays lit in the
                    // dimmer corMeio color while farolBaixoAceso is on. The second lamp of each
                    // pair and the panel icon go dark.
                    ProcessaMaterialIluminado(MAtexObjSetasFreio, farolBaixoAceso, corMeio, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreio2, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreioT1, farolBaixoAceso, corMeio, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreio2T1, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreioF1, farolBaixoAceso, corMeio, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasFreio2F1, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexPaiFreio, false, corBranco, imgPainelAceso);
                }

                //VERIFICANDO LUZ DE RE
                if (scriptCarroTipo == tipoControleCarro.EVP5)
                {
                    // EVP5 reads NDR, where 2 is the value ClicouMarchaR sets.
                    luzDeReAtivada = (NDR == 2);
                }
                else
                {
                    if (ehCambioManual)
                    {
                        // Manual gearbox reverse is gear -1; the automatic gearbox uses
                        // busMarchaAutomatica 2 for reverse.
                        luzDeReAtivada = (busMarchaManual == -1);
                    }
                    else
                    {
                        luzDeReAtivada = (busMarchaAutomatica == 2);
                    }
                }

                if (luzDeReAtivada)
                {
                    // The reverse sound is kept running through ProcessContinuousAudio while
                    // reverse is engaged and stopped as soon as it is not.
                    ProcessContinuousAudio(ASsomDeRe, 1f, 1f, 1f, 1, 1f);
                }
                else
                {
                    StopAudio(ASsomDeRe);
                }

                // The door-open warning only applies when temAnjoDaGuarda is set, and it reads the
                // temPortaAberta value refreshed earlier in this call.
                if (temAnjoDaGuarda)
                {
                    if (temPortaAberta)
                    {
                        // Both volume arguments use somPortaAbertaVolume.
                        ProcessContinuousAudio(ASsomPortaAberta, 1f, 1f, 1f, somPortaAbertaVolume, somPortaAbertaVolume);
                    }
                    else
                    {
                        StopAudio(ASsomPortaAberta);
                    }
                }

                //E LIGA




                try
                {
                    // The main and F1 reverse light objects each have their own try, so a missing
                    // one does not block the other.
                    objluzRe.SetActive(luzDeReAtivada);
                }
                catch
                {
                }

                try
                {
                    objluzReF1.SetActive(luzDeReAtivada);
                }
                catch
                {
                }

                // Reverse lamp materials for the base, T1 and F1 sets all follow the same flag.
                ProcessaMaterialIluminado(MAtexObjSetasRe, luzDeReAtivada, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasReT1, luzDeReAtivada, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasReF1, luzDeReAtivada, corBranco, texLanternasExtAcesas);

                //luz da bateria
                ProcessaMaterialIluminado(MAtexPaiBateria, onibusLigado && !motorLigado, corBranco, imgPainelAceso);


                // Air-conditioning indicators: one object shows whether it is on, the other lights
                // for any fan level above 0. Both share one try, so if the first throws, the fan
                // light is not updated.
                if (temArCondicionado)
                {
                    try
                    {
                        objLuzArCondicionadoLigado.SetActive(arCondicionadoLigado);
                        objLuzArCondicionadoVentilador.SetActive(arCondicionadoNivelVentilador > 0);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the blink cycle for turn signals and hazards. contadorTimer counts down from 2 *
        /// intervaloDasSetas. Lamps are on while the timer is at or above intervaloDasSetas and off
        /// below it, and a click plays once per full cycle while any signal or the hazards are
        /// active. Hazards are handled first and return early. The acabouDeDesativar* flags make
        /// each switch-off pass run only once.
        /// </summary>
        private void ProcessaLuzesRapidas()
        {
            contadorTimer -= Time.deltaTime;
            if (contadorTimer < 0)
            {
                // Example: intervaloDasSetas = 0.4 gives a 0.8 s cycle: lit from 0.8 down to 0.4,
                // dark from 0.4 to 0, then the timer resets with one click.
                contadorTimer = intervaloDasSetas * 2;
                if (setaDireitaAtivada || setaEsquerdaAtivada || piscaAlertaAtivado)
                {
                    try
                    {
                        // PlayOneShot lets a click overlap the previous one instead of restarting
                        // the source.
                        ASsomDasSetas.PlayOneShot(ASsomDasSetas.clip);
                    }
                    catch
                    {
                    }
                }
            }

            if (contadorTimer >= intervaloDasSetas)
            {
                luzPiscando = true;
            }
            else
            {
                luzPiscando = false;
            }

            // Hazards blink both sides, the F1 lamps and the hazard indicator together. The early
            // return keeps the single-side logic below from overriding them.
            if (piscaAlertaAtivado)
            {
                try
                {
                    objluzSetaDireita.SetActive(luzPiscando);
                    objluzSetaEsquerda.SetActive(luzPiscando);
                }
                catch
                {
                }

                try
                {
                    objluzSetaDireitaF1.SetActive(luzPiscando);
                    objluzSetaEsquerdaF1.SetActive(luzPiscando);
                }
                catch
                {
                }

                try
                {
                    objLuzPiscaAlerta.SetActive(luzPiscando);
                }
                catch
                {
                }

                ProcessaMaterialIluminado(MAtexObjSetasD, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasE, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasDT1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasET1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasDF1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasEF1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexPaiSetas, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasD, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasE, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasF1, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasDF1, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasEF1, luzPiscando, corBranco, imgPainelAceso);
                return;
            }

            // Runs once after the hazards are switched off and forces every signal lamp and object
            // dark before clearing the flag. Execution then continues, so an active turn signal
            // can relight its side in the same call.
            if (acabouDeDesativarPiscaAlerta)
            {
                try
                {
                    objluzSetaDireita.SetActive(false);
                    objluzSetaEsquerda.SetActive(false);
                }
                catch
                {
                }

                try
                {
                    objluzSetaDireitaF1.SetActive(false);
                    objluzSetaEsquerdaF1.SetActive(false);
                }
                catch
                {
                }

                try
                {
                    objLuzPiscaAlerta.SetActive(false);
                }
                catch
                {
                }

                ProcessaMaterialIluminado(MAtexObjSetasD, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasE, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasDT1, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasET1, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasDF1, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasEF1, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexPaiSetas, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasD, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasE, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasF1, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasDF1, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasEF1, false, corBranco, imgPainelAceso);
                acabouDeDesativarPiscaAlerta = false;
            }

            // Left wins if both flags are set. The trg objects mark the active direction. Only
            // that side's lamps are driven, and the other side's lamps keep whatever state they
            // last had.
            if (setaEsquerdaAtivada)
            {
                trgSetaEsquerda.SetActive(true);
                trgSetaDireita.SetActive(false);
                ProcessaMaterialIluminado(MAtexObjSetasE, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasET1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexPaiSetasE, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetas, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexObjSetasEF1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexPaiSetasEF1, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasF1, luzPiscando, corBranco, imgPainelAceso);


                try
                {
                    objluzSetaEsquerda.SetActive(luzPiscando);
                }
                catch
                {
                }

                try
                {
                    objluzSetaEsquerdaF1.SetActive(luzPiscando);
                }
                catch
                {
                }
            }
            else if (setaDireitaAtivada)
            {
                trgSetaEsquerda.SetActive(false);
                trgSetaDireita.SetActive(true);
                ProcessaMaterialIluminado(MAtexObjSetasD, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasDT1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexPaiSetasD, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetas, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexObjSetasDF1, luzPiscando, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexPaiSetasDF1, luzPiscando, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasF1, luzPiscando, corBranco, imgPainelAceso);
                try
                {
                    objluzSetaDireita.SetActive(luzPiscando);
                }
                catch
                {
                }

                try
                {
                    objluzSetaDireitaF1.SetActive(luzPiscando);
                }
                catch
                {
                }
            }
            else
            {
                // With no signal on, one pass turns off both sides' lamps and objects and clears
                // the flag. The trg objects are not touched on that pass; they are disabled on
                // later calls.
                if (acabouDeDesativarAsSetas)
                {
                    ProcessaMaterialIluminado(MAtexObjSetasE, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasET1, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexPaiSetasE, false, corBranco, imgPainelAceso);

                    ProcessaMaterialIluminado(MAtexObjSetasD, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexObjSetasDT1, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexPaiSetasD, false, corBranco, imgPainelAceso);

                    ProcessaMaterialIluminado(MAtexPaiSetas, false, corBranco, imgPainelAceso);
                    ProcessaMaterialIluminado(MAtexObjSetasEF1, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexPaiSetasEF1, false, corBranco, imgPainelAceso);

                    ProcessaMaterialIluminado(MAtexObjSetasDF1, false, corBranco, texLanternasExtAcesas);
                    ProcessaMaterialIluminado(MAtexPaiSetasDF1, false, corBranco, imgPainelAceso);
                    ProcessaMaterialIluminado(MAtexPaiSetasF1, false, corBranco, imgPainelAceso);

                    try
                    {
                        objluzSetaDireita.SetActive(false);
                        objluzSetaEsquerda.SetActive(false);
                    }
                    catch
                    {
                    }

                    try
                    {
                        objluzSetaDireitaF1.SetActive(false);
                        objluzSetaEsquerdaF1.SetActive(false);
                    }
                    catch
                    {
                    }

                    acabouDeDesativarAsSetas = false;
                }
                else
                {
                    trgSetaEsquerda.SetActive(false);
                    trgSetaDireita.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Plays the conductor's sound once all passengers have finished getting off. It requires a
        /// conductor, an open door and no Passageiros with vaiDescer set. When that happens, it
        /// cancels any pending Invoke of itself by name, plays the sound and sets
        /// cobradorJaAvisouQueDesceuTodoMundo, so later calls do nothing until that flag is cleared
        /// elsewhere.
        /// </summary>
        private void CobradorAvisaQueDesceuTodoMundo()
        {
            try
            {
                if (temCobrador && temPortaAberta && cobradorJaAvisouQueDesceuTodoMundo == false)
                {
                    // FindObjectsOfType scans every loaded Passageiros on each call, so the cost
                    // grows with the number of passengers in the scene.
                    UnityEngine.Object[] passageiros = FindObjectsOfType(typeof(Passageiros));
                    int qtdeQueVaiDescer = 0;
                    foreach (UnityEngine.Object passageiro in passageiros)
                    {
                        if (((Passageiros)passageiro).vaiDescer)
                        {
                            qtdeQueVaiDescer++;
                        }
                    }

                    if (qtdeQueVaiDescer == 0)
                    {
                        // Cancelling before playing the sound stops further scheduled calls even
                        // if the sound call throws.
                        CancelInvoke("CobradorAvisaQueDesceuTodoMundo");
                        try
                        {
                            scriptCobrador.tocaSomCobrador();
                        }
                        catch
                        {
                        }

                        cobradorJaAvisouQueDesceuTodoMundo = true;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates exhaust smoke, the multiplex panel and the automatic selector display. The smoke
        /// section has its own try, so a smoke failure does not stop the panel or selector updates.
        /// </summary>
        private void ProcessaAnimacoesLentas()
        {
            //FUMAÇA ESCAPAMENTO
            try
            {
                if (MEPCONTROL.usarParticulasJogador)
                {
                    if (animarFumacaEscapamento)
                    {
                        if (motorLigado)
                        {
                            if (!fumacaEscapamento.isPlaying)
                            {
                                fumacaEscapamento.Play();
                            }
                            // Smoke rate is throttle times 3, floored at 0.3, then times 30. Idle
                            // gives 0.3 * 30 = 9 particles per second, busAcelerador 0.5 gives 1.5
                            // * 30 = 45, and full throttle gives 90.
                            float eraPercent = busAcelerador * 3f;
                            if (eraPercent < 0.3f)
                            {
                                eraPercent = 0.3f;
                            }

                            eraPercent *= 30f;
                            fumacaEscapamento.emissionRate = eraPercent;
                        }
                        else
                        {
                            // With the motor off, the system is stopped if it is still running,
                            // and its rate is zeroed so no new particles spawn.
                            if (!fumacaEscapamento.isStopped)
                            {
                                fumacaEscapamento.Stop();
                            }
                            fumacaEscapamento.emissionRate = 0f;
                        }
                    }
                }
            }
            catch
            {
            }


            //TELA MULTIPLEX
            if (temMultiplex)
            {
                AnimaMultiplex();
            }

            //CAMBIO AUTOMATICO
            if (animarCambioAutomatico)
            {
                if (!ehCambioManual)
                {
                    // NDR 0, 1 and 2 match the values set by ClicouMarchaN, ClicouMarchaD and
                    // ClicouMarchaR. For each value, the selected letter's ON renderer is enabled
                    // and its OFF renderer disabled, while the other letters show OFF. Any other
                    // NDR value leaves the renderers as they were.
                    switch (NDR)
                    {
                        case 0:
                            // Each renderer has its own try, so one unassigned renderer does not
                            // stop the rest from switching.
                            try
                            {
                                cambioAAUDXON.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUDXOFF.enabled = true;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUNXON.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUNXOFF.enabled = true;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAURXON.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAURXOFF.enabled = true;
                            }
                            catch
                            {
                            }


                            break;
                        case 1:
                            try
                            {
                                cambioAAUDXON.enabled = true;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUDXOFF.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUNXON.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUNXOFF.enabled = true;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAURXON.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAURXOFF.enabled = true;
                            }
                            catch
                            {
                            }

                            break;
                        case 2:
                            try
                            {
                                cambioAAUDXON.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUDXOFF.enabled = true;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUNXON.enabled = false;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAUNXOFF.enabled = true;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAURXON.enabled = true;
                            }
                            catch
                            {
                            }

                            try
                            {
                                cambioAAURXOFF.enabled = false;
                            }
                            catch
                            {
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets one multiplex button's texture and emission. With the bus off, it shows the off
        /// texture with zero emission color and scale. With the bus on, it shows the active texture
        /// at emission scale 1.5 when ehPraAcender is true, and otherwise the lit idle texture at
        /// scale 1. It returns without changes when there is no multiplex or the renderer is null.
        /// </summary>
        private void AcendeMultiplex(MeshRenderer r, bool ehPraAcender)
        {
            if (temMultiplex == false)
            {
                return;
            }

            try
            {
                if (r == null)
                {
                    return;
                }

                if (onibusLigado)
                {
                    if (ehPraAcender)
                    {
                        // Accessing r.material gives this renderer its own material instance, so
                        // the changes do not spread to other renderers sharing the original
                        // material.
                        r.material.mainTexture = texMultiplexAtivo;

                        r.material.SetTexture(strSD_EmissionMap, texMultiplexAtivo);
                        r.material.SetFloat(strSD_EmissionScaleUI, 1.5f);
                    }
                    else
                    {
                        r.material.mainTexture = texMultiplexAceso;
                        r.material.SetTexture(strSD_EmissionMap, texMultiplexAceso);
                        r.material.SetFloat(strSD_EmissionScaleUI, 1);
                    }
                }
                else
                {
                    // The off state sets the emission color to corZero but leaves the emission
                    // map. The on states set the map and scale but not the color.
                    r.material.mainTexture = texMultiplexApagado;
                    r.material.SetColor(strSD_EmissionColor, corZero);
                    r.material.SetFloat(strSD_EmissionScaleUI, 0);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets every renderer in multiplexAcesos to the idle state, then relights the individual
        /// buttons whose feature is on. The order matters: a button that is also in multiplexAcesos
        /// would otherwise have its lit state overwritten by the reset.
        /// </summary>
        private void AnimaMultiplex()
        {
            try
            {
                if (onibusLigado)
                {
                    //resetando todos os itens
                    foreach (MeshRenderer rendi in multiplexAcesos)
                    {
                        AcendeMultiplex(rendi, false);
                    }

                    AcendeMultiplex(multiBtLuz1, luzInterna1Ativada);
                    AcendeMultiplex(multiBtLuz2, luzInterna2Ativada);
                    AcendeMultiplex(multiBtLuz3, luzInterna3Ativada);
                    // These two use onibusLigado, which is always true inside this branch, so they
                    // always show as active while the bus is on.
                    AcendeMultiplex(multiBtLigarItinerario, onibusLigado);
                    AcendeMultiplex(multiBtLigarLimpador1, limpadoresAtivados);
                    AcendeMultiplex(multiTelaLetreiroLigado, onibusLigado);
                }
                else
                {
                    // With the bus off, AcendeMultiplex applies the off texture whatever the
                    // second argument is.
                    foreach (MeshRenderer rendi in multiplexAcesos)
                    {
                        AcendeMultiplex(rendi, false);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Feeds engine state to scriptRES when useRealisticSoundScript is set. It drives the
        /// looped brake scrape, body rattle, passenger chatter and air-conditioning sounds from
        /// speed, pedal values, passenger count, door state and decaying counters.
        /// </summary>
        private void ProcessaSom()
        {
            if (useRealisticSoundScript)
            {
                scriptRES.isEngineOn = motorLigado;
                scriptRES.engineCurrentRPM = busRPM;
                scriptRES.currentSpeed = speedkmh;
                scriptRES.gasPedalPressing = busAcelerador >= 0.01f;
                scriptRES.gasPedalValueToSet = busAcelerador;
                // The gear is taken from the manual or automatic field depending on
                // ehCambioManual.
                if (ehCambioManual)
                {
                    scriptRES.engineCurrentGear = busMarchaManual;
                }
                else
                {
                    scriptRES.engineCurrentGear = busMarchaAutomatica;
                }

                scriptRES.tahPerdendoVelocidade = tahPerdendoVelocidade;
                scriptRES.tahGanhandoVelocidade = tahGanhandoVelocidade;
            }

            //RASPAGEM DO FREIO

            if (temSomFreioRaspando)
            {
                // The brake scrape counter resets to 0 on any throttle. It grows while
                // tavaFreiando is set and busFreio is above 0.25, stopping just past 5, and
                // otherwise decays back to 0 at one unit per second.
                if (busAcelerador > 0)
                {
                    contadorSomFreio = 0;
                }
                else
                {
                    if (tavaFreiando && busFreio > 0.25f)
                    {
                        if (contadorSomFreio <= 5)
                        {
                            contadorSomFreio += Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (contadorSomFreio > 0)
                        {
                            contadorSomFreio -= Time.deltaTime;
                            if (contadorSomFreio < 0)
                            {
                                contadorSomFreio = 0;
                            }
                        }
                        else
                        {
                            contadorSomFreio = 0;
                        }
                    }
                }

                // Scrape plays only after more than 0.5 s of hard braking and at speeds from 0.25
                // up to below 50 km/h. Volume is counter/8 clamped to 1, so 2 s gives 0.25.
                // Because the counter stops near 5, the volume tops out near 0.63.
                vaiTocarFreioRaspando = contadorSomFreio > 0.5f && speedkmh < 50f && speedkmh >= 0.25f;

                if (vaiTocarFreioRaspando)
                {
                    volumeFreioRaspando = Mathf.Clamp01(contadorSomFreio / 8);
                    ProcessContinuousAudio(ASsomFreioRaspando, 1f, 1f, 1f, 0f, volumeFreioRaspando);
                }
                else
                {
                    StopAudio(ASsomFreioRaspando);
                }
            }

            //FIM DA RASPAGEM DO FREIO

            if (temSomBarulhosCarroceria2)
            {
                // contadorBarulheiraBump is set by TocaBarulheiraBump and decays by one unit per
                // second. While it is positive, the volume is speed/30 times the counter, clamped
                // to 1 and halved. For example, 15 km/h with 2 s left gives clamp(1.0) * 0.5 =
                // 0.5.
                if (contadorBarulheiraBump > 0)
                {
                    contadorBarulheiraBump -= Time.deltaTime;
                    if (contadorBarulheiraBump < 0)
                    {
                        // On the frame the counter reaches zero, the clip is neither played nor
                        // stopped; the continuous branch takes over on the next call.
                        contadorBarulheiraBump = 0;
                    }
                    else
                    {
                        somBarulhosCarroceria2Volume = Mathf.Clamp01(speedkmh / 30 * contadorBarulheiraBump) * 0.5f;
                        if (somBarulhosCarroceria2Volume > 0.01f)
                        {
                            ProcessContinuousAudio(ASsomBarulhosCarroceria2, 1f, 1f, 1f, 0, somBarulhosCarroceria2Volume
                            );
                        }
                    }
                }
                else
                {
                    // Without a bump, a faint continuous rattle scales with speed: 80 km/h gives
                    // 0.1. At 8 km/h or slower the value is 0.01 or less, and the clip stops.
                    somBarulhosCarroceria2Continuo = Mathf.Clamp01(speedkmh / 800);
                    if (somBarulhosCarroceria2Continuo > 0.01f)
                    {
                        ProcessContinuousAudio(ASsomBarulhosCarroceria2, 1f, 1f, 1f, 0, somBarulhosCarroceria2Continuo
                        );
                    }
                    else
                    {
                        StopAudio(ASsomBarulhosCarroceria2);
                    }
                }
            }

            if (somPassageirosConversando)
            {
                // Chatter needs at least 7 passengers. Volume is count/150 capped at 0.2, so 15
                // passengers give 0.1 and 30 or more give 0.2.
                if (qtdePassageirosNoBusao >= 7)
                {
                    somPassageirosConversandoVolume = Mathf.Clamp(qtdePassageirosNoBusao / 150f, 0f, 0.2f);
                    ProcessContinuousAudio(ASsomPassageirosConversando, 1f, 1f, 1f, 0, somPassageirosConversandoVolume);
                }
                else
                {
                    StopAudio(ASsomPassageirosConversando);
                }
            }


            // Unit 1 plays at 0.5 with a door open or 0.3 with the doors closed. Unit 2 is checked
            // only when unit 1 is off and plays at 0.8 or 0.6.
            float qualVolumeEhOGSomDoArCondicionado = 1f;
            if (ehPraTocarArCondicionado1)
            {
                if (temPortaAberta)
                {
                    qualVolumeEhOGSomDoArCondicionado = 0.5f;
                }
                else
                {
                    qualVolumeEhOGSomDoArCondicionado = 0.3f;
                }


                ProcessContinuousAudio(ASsomArCondicionado1, 1f, 1f, 1f, 0f, qualVolumeEhOGSomDoArCondicionado);
            }
            else if (ehPraTocarArCondicionado2)
            {
                if (temPortaAberta)
                {
                    qualVolumeEhOGSomDoArCondicionado = 0.8f;
                }
                else
                {
                    qualVolumeEhOGSomDoArCondicionado = 0.6f;
                }

                ProcessContinuousAudio(ASsomArCondicionado2, 1f, 1f, 1f, 0f, qualVolumeEhOGSomDoArCondicionado);
            }
        }

        /// <summary>
        /// Adds kg to the rigidbody mass when temNovaSuspensao is set; a negative kg lowers it.
        /// Once qtdePassageirosNoBusao is 0 or less, the mass is reset to massaPadraoDoBusao, so an
        /// empty bus has the base mass regardless of earlier changes.
        /// </summary>
        public void AlteraMassaBusao(float kg)
        {
            if (temNovaSuspensao)
            {
                try
                {
                    corpoRigido.mass += kg;
                    if (qtdePassageirosNoBusao <= 0)
                    {
                        corpoRigido.mass = massaPadraoDoBusao;
                    }
                }
                catch
                {
                }
            }
        }

        public void TocaBarulheiraBump()
        {
            // The float overload of Random.Range includes both ends. This restarts the rattle
            // decay in ProcessaSom with 1.3 to 3.5 seconds left.
            contadorBarulheiraBump = Random.Range(1.3f, 3.5f);
        }

        /// <summary>
        /// Toggles power. On EVP5 the engine follows the power state directly, while other types
        /// leave motorLigado unchanged here. LigaDesligaOnibus then applies the new state.
        /// </summary>
        public void ClicouLigaDesligaOnibus()
        {
            onibusLigado = !onibusLigado;
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                motorLigado = onibusLigado;
            }

            LigaDesligaOnibus();
        }

        public void TocaSomDeMarchaAuto()
        {
            TocaSom(ASsomLigaBotaoDeMarcha);
        }

        /// <summary>
        /// Ignored while the bus is off. EVP5 sets NDR to 0 and plays the gear click. Other types
        /// with an automatic gearbox forward to scriptInputVP, and also to scriptInputVPT1 when
        /// usarInputT1 is set. Manual gearboxes do nothing here.
        /// </summary>
        public void ClicouMarchaN()
        {
            if (onibusLigado == false)
            {
                return;
            }

            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                if (onibusLigado)
                {
                    NDR = 0;
                    TocaSomDeMarchaAuto();
                }
            }
            else if (!ehCambioManual)
            {
                try
                {
                    // Both input calls share one try, so if the first throws, the T1 call is
                    // skipped.
                    scriptInputVP.TocaMarchaN();
                    if (usarInputT1)
                    {
                        scriptInputVPT1.TocaMarchaN();
                    }
                }
                catch
                {
                }
            }
        }

        public void TocaSomGenericoPortas()
        {
        }

        /// <summary>
        /// Each door sound method stops both the opening and closing sources of that door before
        /// playing, so reversing a door mid-motion cuts the previous sound first.
        /// </summary>
        public void TocaSomPorta1Abrindo()
        {
            ASsomPorta1Abre.Stop();
            ASsomPorta1Fecha.Stop();
            TocaSom(ASsomPorta1Abre);
        }

        public void TocaSomPorta2Abrindo()
        {
            ASsomPorta2Abre.Stop();
            ASsomPorta2Fecha.Stop();
            TocaSom(ASsomPorta2Abre);
        }

        public void TocaSomPorta3Abrindo()
        {
            ASsomPorta3Abre.Stop();
            ASsomPorta3Fecha.Stop();
            TocaSom(ASsomPorta3Abre);
        }

        public void TocaSomPorta1Fechando()
        {
            ASsomPorta1Abre.Stop();
            ASsomPorta1Fecha.Stop();
            TocaSom(ASsomPorta1Fecha);
        }

        public void TocaSomPorta2Fechando()
        {
            ASsomPorta2Abre.Stop();
            ASsomPorta2Fecha.Stop();
            TocaSom(ASsomPorta2Fecha);
        }

        public void TocaSomPorta3Fechando()
        {
            ASsomPorta3Abre.Stop();
            ASsomPorta3Fecha.Stop();
            TocaSom(ASsomPorta3Fecha);
        }

        /// <summary>
        /// Left-door methods fall back to the matching default door sound when the left opening
        /// source is unassigned. When it is assigned, the left closing source is stopped as well,
        /// so that one must be assigned too.
        /// </summary>
        public void TocaSomPortaEsquerda1Abrindo()
        {
            if (ASsomPortaEsquerda1Abre == null)
            {
                TocaSomPorta1Abrindo();
                return;
            }

            ASsomPortaEsquerda1Abre.Stop();
            ASsomPortaEsquerda1Fecha.Stop();
            TocaSom(ASsomPortaEsquerda1Abre);
        }

        public void TocaSomPortaEsquerda2Abrindo()
        {
            if (ASsomPortaEsquerda2Abre == null)
            {
                TocaSomPorta2Abrindo();
                return;
            }

            ASsomPortaEsquerda2Abre.Stop();
            ASsomPortaEsquerda2Fecha.Stop();
            TocaSom(ASsomPortaEsquerda2Abre);
        }

        public void TocaSomPortaEsquerda3Abrindo()
        {
            if (ASsomPortaEsquerda3Abre == null)
            {
                TocaSomPorta3Abrindo();
                return;
            }

            ASsomPortaEsquerda3Abre.Stop();
            ASsomPortaEsquerda3Fecha.Stop();
            TocaSom(ASsomPortaEsquerda3Abre);
        }

        /// <summary>
        /// Closing variants test the left closing source instead. They then stop the left opening
        /// source, which must therefore be assigned as well.
        /// </summary>
        public void TocaSomPortaEsquerda1Fechando()
        {
            if (ASsomPortaEsquerda1Fecha == null)
            {
                TocaSomPorta1Fechando();
                return;
            }

            ASsomPortaEsquerda1Abre.Stop();
            ASsomPortaEsquerda1Fecha.Stop();
            TocaSom(ASsomPortaEsquerda1Fecha);
        }

        public void TocaSomPortaEsquerda2Fechando()
        {
            if (ASsomPortaEsquerda2Fecha == null)
            {
                TocaSomPorta2Fechando();
                return;
            }

            ASsomPortaEsquerda2Abre.Stop();
            ASsomPortaEsquerda2Fecha.Stop();
            TocaSom(ASsomPortaEsquerda2Fecha);
        }

        public void TocaSomPortaEsquerda3Fechando()
        {
            if (ASsomPortaEsquerda3Fecha == null)
            {
                TocaSomPorta3Fechando();
                return;
            }

            ASsomPortaEsquerda3Abre.Stop();
            ASsomPortaEsquerda3Fecha.Stop();
            TocaSom(ASsomPortaEsquerda3Fecha);
        }


        /// <summary>
        /// Same pattern as ClicouMarchaN, for drive. EVP5 sets NDR to 1, which
        /// ProcessaAnimacoesLentas shows as D. Other automatic types call TocaMarcha1 on the input
        /// scripts.
        /// </summary>
        public void ClicouMarchaD()
        {
            if (onibusLigado == false)
            {
                return;
            }

            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                if (onibusLigado)
                {
                    NDR = 1;
                    TocaSom(ASsomLigaBotaoDeMarcha);
                }
            }
            else if (!ehCambioManual)
            {
                try
                {
                    scriptInputVP.TocaMarcha1();
                    if (usarInputT1)
                    {
                        scriptInputVPT1.TocaMarcha1();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reverse: EVP5 sets NDR to 2, which also makes ProcessaLuzesLentas turn on the reverse
        /// lamps and beeper. Other automatic types call TocaMarchaR on the input scripts.
        /// </summary>
        public void ClicouMarchaR()
        {
            if (onibusLigado == false)
            {
                return;
            }

            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                if (onibusLigado)
                {
                    NDR = 2;
                    TocaSom(ASsomLigaBotaoDeMarcha);
                }
            }
            else if (!ehCambioManual)
            {
                try
                {
                    scriptInputVP.TocaMarchaR();
                    if (usarInputT1)
                    {
                        scriptInputVPT1.TocaMarchaR();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// With the bus off, a press forces the wipers off without a sound. Otherwise it toggles
        /// the wipers and plays the generic on or off click. limpadoresAtivados also drives the
        /// multiplex wiper button in AnimaMultiplex.
        /// </summary>
        public void ClicouLimpadores()
        {
            if (onibusLigado == false)
            {
                limpadoresAtivados = false;
                return;
            }

            limpadoresAtivados = !limpadoresAtivados;
            if (limpadoresAtivados)
            {
                TocaSom(ASsomLigaBotaoGenerico);
            }
            else
            {
                TocaSom(ASsomDesligaBotaoGenerico);
            }
        }
    }
}
