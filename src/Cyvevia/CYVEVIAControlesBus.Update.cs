/*
 * Mirrors the bus's simulated state onto its cockpit every frame and turns player clicks and key
 * presses into bus commands. Update drives the loop: it handles input, reads speed, RPM, pedals
 * and gear from one of two vehicle back ends, derives braking, voice and speed flags, then runs
 * cameras, sound and animations. AtualizaVariaveisDosObjetos caches the transforms and materials
 * for two cockpit sets (unsuffixed/T1 and F1), and AnimaPonteiros later rotates those cached
 * transforms. Shared fields such as speedkmh, busSteer, busRPM, busFreio and relativeRotation
 * carry values between these methods, so Update must refresh them before the animation steps read
 * them.
 */
using System;
using UnityEngine;
using XFrameEffect;

namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {

        /// <summary>
        /// Fills the cached Transform and Material fields from the scene objects, once per cockpit
        /// set: region Bus 0 covers the unsuffixed and T1 objects plus the automatic gear-selector
        /// renderers, and region Bus1 covers the F1 objects. Each assignment has its own empty
        /// catch, so a missing object skips only its own field and the rest still load.
        /// </summary>
        void AtualizaVariaveisDosObjetos()
        {
            #region Bus 0
            // If pecaVolante is unassigned, reading .transform throws and the catch leaves
            // transformVolante at whatever value it already had, so later code must cope with
            // that.
            try { transformVolante = pecaVolante.transform; } catch { };
            try { transformPntVelocidade = pntVelocidade.transform; } catch { };
            try { transformPntRPM = pntRPM.transform; } catch { };
            // Renderer.material hands back this renderer's own material instance, so later colour
            // or texture changes through these cached fields affect only this object and not other
            // objects sharing the asset.
            try { MAtexLanternasAcesas = texLanternasAcesas.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjetosAcesosBusaoLigado = texObjetosAcesosBusaoLigado.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzFarolAlto = texObjLuzFarolAlto.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzFarolBaixo = texObjLuzFarolBaixo.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasE = texObjSetasE.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasD = texObjSetasD.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasRe = texObjSetasRe.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasFreio = texObjSetasFreio.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasFreio2 = texObjSetasFreio2.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna1 = texObjLuzInterna1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna2 = texObjLuzInterna2.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna3 = texObjLuzInterna3.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjParadaSolicitada = texObjParadaSolicitada.GetComponent<Renderer>().material; } catch { };

            //Torre1
            try { MAtexLanternasAcesasT1 = texLanternasAcesasT1.GetComponent<Renderer>().material; } catch { };
            // The T1 copies repeat the same light and indicator list as the unsuffixed block, so
            // every light that has a T1 object gets a second material that can be switched
            // alongside the first.
            try { MAtexObjetosAcesosBusaoLigadoT1 = texObjetosAcesosBusaoLigadoT1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzFarolAltoT1 = texObjLuzFarolAltoT1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzFarolBaixoT1 = texObjLuzFarolBaixoT1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasET1 = texObjSetasET1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasDT1 = texObjSetasDT1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasReT1 = texObjSetasReT1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasFreioT1 = texObjSetasFreioT1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasFreio2T1 = texObjSetasFreio2T1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna1T1 = texObjLuzInterna1T1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna2T1 = texObjLuzInterna2T1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna3T1 = texObjLuzInterna3T1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjParadaSolicitadaT1 = texObjParadaSolicitadaT1.GetComponent<Renderer>().material; } catch { };

            // Besides the lights, the gauge needles and panel warning lamps get their materials
            // cached here, so they can be lit or dimmed without a GetComponent call each frame.
            try { MApntVelocidade = pntVelocidade.GetComponent<Renderer>().material; } catch { };
            try { MApntRPM = pntRPM.GetComponent<Renderer>().material; } catch { };
            try { MApntNaoAnimados = pntNaoAnimados.GetComponent<Renderer>().material; } catch { };
            try { MAtexPainelAceso = texPainelAceso.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiSetas = texPaiSetas.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiSetasD = texPaiSetasD.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiSetasE = texPaiSetasE.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiBateria = texPaiBateria.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiFreioMaoLuz = texPaiFreioMaoLuz.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiFarolBaixo = texPaiFarolBaixo.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiFarolAlto = texPaiFarolAlto.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiParadaSolicitada = texPaiParadaSolicitada.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiFreio = texPaiFreio.GetComponent<Renderer>().material; } catch { };
            //cambio automatico
            try { MAtexcambioAAUDXOFF = cambioAAUDXOFF.material; } catch { };
            try { MAtexcambioAAUDXON = cambioAAUDXON.material; } catch { };
            try { MAtexcambioAAUNXOFF = cambioAAUNXOFF.material; } catch { };
            try { MAtexcambioAAUNXON = cambioAAUNXON.material; } catch { };
            try { MAtexcambioAAURXOFF = cambioAAURXOFF.material; } catch { };
            try { MAtexcambioAAURXON = cambioAAURXON.material; } catch { };
            #endregion
            #region Bus1
            // The F1 block caches its own wheel and needle transforms; AnimaPonteiros writes to
            // both these and the unsuffixed ones, each inside its own try.
            try { transformVolanteF1 = pecaVolanteF1.transform; } catch { };
            try { transformPntVelocidadeF1 = pntVelocidadeF1.transform; } catch { };
            try { transformPntRPMF1 = pntRPMF1.transform; } catch { };
            try { MAtexLanternasAcesasF1 = texLanternasAcesasF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjetosAcesosBusaoLigadoF1 = texObjetosAcesosBusaoLigadoF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzFarolAltoF1 = texObjLuzFarolAltoF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzFarolBaixoF1 = texObjLuzFarolBaixoF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasEF1 = texObjSetasEF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasDF1 = texObjSetasDF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasReF1 = texObjSetasReF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasFreioF1 = texObjSetasFreioF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjSetasFreio2F1 = texObjSetasFreio2F1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna1F1 = texObjLuzInterna1F1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna2F1 = texObjLuzInterna2F1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjLuzInterna3F1 = texObjLuzInterna3F1.GetComponent<Renderer>().material; } catch { };
            try { MAtexObjParadaSolicitadaF1 = texObjParadaSolicitadaF1.GetComponent<Renderer>().material; } catch { };

            // The F1 list stops at the parking-stop lamp: it has no panel brake lamp and no
            // gear-selector materials, unlike Bus 0.
            try { MApntVelocidadeF1 = pntVelocidadeF1.GetComponent<Renderer>().material; } catch { };
            try { MApntRPMF1 = pntRPMF1.GetComponent<Renderer>().material; } catch { };
            try { MApntNaoAnimadosF1 = pntNaoAnimadosF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPainelAcesoF1 = texPainelAcesoF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiSetasF1 = texPaiSetasF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiSetasDF1 = texPaiSetasDF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiSetasEF1 = texPaiSetasEF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiBateriaF1 = texPaiBateriaF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiFreioMaoLuzF1 = texPaiFreioMaoLuzF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiFarolBaixoF1 = texPaiFarolBaixoF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiFarolAltoF1 = texPaiFarolAltoF1.GetComponent<Renderer>().material; } catch { };
            try { MAtexPaiParadaSolicitadaF1 = texPaiParadaSolicitadaF1.GetComponent<Renderer>().material; } catch { };
            #endregion
        }

        /// <summary>
        /// Rotates the steering wheel and the speed and RPM needles of both cockpit sets from
        /// busSteer, speedkmh, busRPM and busMaxRPM, which Update refreshes before
        /// ProcessaCameraInterna calls this.
        /// </summary>
        void AnimaPonteiros()
        {
            #region Volante
            // Two ways to turn the wheel: with ehMod set it replaces the whole local rotation with
            // a pure Y turn, and only when temTransformVolante says a transform exists; otherwise
            // it sets only the Z angle and keeps X and Y from volanteRotacionadoEulerAngles.
            if (ehMod)
            {
                if (temTransformVolante)
                {
                    // busSteer is scaled by maxGrausGiroVolante; with a limit of 450, full left
                    // input (-1) gives -450 degrees and half right input (0.5) gives 225.
                    float agavancar = busSteer * maxGrausGiroVolante;
                    transformVolante.localRotation = Quaternion.Euler(0f, agavancar, 0f);
                }
            }
            else
            {
                // The same Euler vector goes to both wheels, so the F1 wheel always matches the
                // unsuffixed one; each write has its own try so a missing wheel does not stop the
                // other.
                volanteRotacionadoEulerAngles.z = busSteer * maxGrausGiroVolante;
                try { transformVolante.localEulerAngles = volanteRotacionadoEulerAngles; } catch { };
                try { transformVolanteF1.localEulerAngles = volanteRotacionadoEulerAngles; } catch { };
            }
            #endregion
            #region PonteiroVelocidade
            // Quaternion.Slerp takes the shortest arc between two rotations, so a needle that
            // sweeps more than 180 degrees would spin the wrong way; splitting the sweep at a Mid
            // rotation keeps each half under that limit.
            try
            {
                // On the EVP5 back end the factor is the current speed over the vehicle's forward
                // top speed; on the other back end 120 km/h counts as full scale.
                if (scriptCarroTipo == tipoControleCarro.EVP5)
                {
                    speedFactor = scriptDirigivel.speed / scriptDirigivel.maxSpeedForward;
                }
                else
                {
                    // Example: 90 km/h gives 0.75, so the second branch below uses (0.75 - 0.5) *
                    // 2 = 0.5, halfway between Mid and Maximo; 30 km/h gives 0.25 and t = 0.5
                    // between Start and Mid.
                    speedFactor = (speedkmh / 120f);
                }

                // Exactly 0.5 takes this branch with t = 1, landing on Mid, so the two halves meet
                // without a jump.
                if (speedFactor <= 0.5f)
                {
                    // Slerp clamps t to 0..1, so speeds past full scale leave the needle resting
                    // at Maximo instead of overshooting.
                    relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeStart, rotLocalPntVelocidadeMid, speedFactor * 2);
                }
                else
                {
                    relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeMid, rotLocalPntVelocidadeMaximo, (speedFactor - 0.5f) * 2);
                }
                transformPntVelocidade.localRotation = relativeRotation;
            }
            catch { }
            // The second needle repeats the calculation and shares the Start, Mid and Maximo
            // rotations, so both cockpit sets need needles modelled with the same rest and end
            // angles.
            try
            {
                if (scriptCarroTipo == tipoControleCarro.EVP5)
                {
                    speedFactor = scriptDirigivel.speed / scriptDirigivel.maxSpeedForward;
                }
                else
                {
                    speedFactor = (speedkmh / 120f);
                }

                if (speedFactor <= 0.5f)
                {
                    relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeStart, rotLocalPntVelocidadeMid, speedFactor * 2);
                }
                else
                {
                    relativeRotation = Quaternion.Slerp(rotLocalPntVelocidadeMid, rotLocalPntVelocidadeMaximo, (speedFactor - 0.5f) * 2);
                }
                transformPntVelocidadeF1.localRotation = relativeRotation;
            }
            catch { }
            #endregion
            #region PonteiroRPM
            // The RPM needle follows the same two-half scheme as the speed needle, with its own
            // Start, Mid and Maximo rotations.
            try
            {
                // On the non-EVP5 back end busMaxRPM is set to 4000, so 3000 RPM gives 0.75 and
                // the needle sits halfway between Mid and Maximo.
                rpmFactor = busRPM / busMaxRPM;
                if (speedkmh >= 0)
                {
                    if (0.5f >= rpmFactor)
                    {
                        relativeRotation = Quaternion.Slerp(rotLocalPntRPMStart, rotLocalPntRPMMid, rpmFactor * 2);
                    }
                    else
                    {
                        relativeRotation = Quaternion.Slerp(rotLocalPntRPMMid, rotLocalPntRPMMaximo, (rpmFactor - 0.5f) * 2);
                    }
                    transformPntRPM.localRotation = relativeRotation;
                }
            }
            catch { };
            // rpmFactor and relativeRotation are shared fields and are recomputed here, so the F1
            // needle never depends on the previous block having finished.
            try
            {
                rpmFactor = busRPM / busMaxRPM;
                if (speedkmh >= 0)
                {
                    if (0.5f >= rpmFactor)
                    {
                        relativeRotation = Quaternion.Slerp(rotLocalPntRPMStart, rotLocalPntRPMMid, rpmFactor * 2);
                    }
                    else
                    {
                        relativeRotation = Quaternion.Slerp(rotLocalPntRPMMid, rotLocalPntRPMMaximo, (rpmFactor - 0.5f) * 2);
                    }
                    transformPntRPMF1.localRotation = relativeRotation;
                }
            }
            catch { };
            #endregion
        }

        /// <summary>
        /// Reads mouse clicks on cockpit buttons and mapped keyboard buttons and calls the matching
        /// Clicou/toggle methods; nothing is processed unless game input is allowed and animations
        /// are not handed to another component.
        /// </summary>
        void ProcessaInput()
        {
            #region Controles de mouse
            // Clicks only count while the general modifier key is held or the selected camera is
            // the panel-buttons camera, so ordinary driving clicks do not press cockpit buttons.
            allowMouseClicks = MEPCONTROL.apertandoTeclaModificadoraGeral() || MouseOrbitCSHARP.CYVEVIA_SelCamera == MouseOrbitCSHARP.ZipoCamera.camBotoesPainel;
            // This check also encloses the keyboard region below, so key presses depend on
            // allowGameInput and terceirizarAnimacoes but not on allowMouseClicks.
            if (MEPCONTROL.allowGameInput && !terceirizarAnimacoes)
            {
                if (allowMouseClicks)
                {
                    // GetMouseButtonDown(0) is true only on the frame the left button goes down,
                    // so one click fires one toggle.
                    if (Input.GetMouseButtonDown(0))
                    {
                        RaycastHit hit;
                        Ray ray;
                        // With the frame accelerator enabled the ray comes from XFrameManager
                        // using cameraAtual; otherwise it uses Camera.main, so both cameras must
                        // match the view being clicked.
                        if (MEPCONTROL.usarXFrameAccelerator)
                        {
                            ray = XFrameManager.instance.ScreenPointToRay(cameraAtual, Input.mousePosition);
                        }
                        else
                        {
                            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        }
                        // The ray reaches 100 units and hits only layers in
                        // layerMaskBotoesClicaveis, so a clickable part must sit on one of those
                        // layers to respond.
                        if (Physics.Raycast(ray, out hit, 100, layerMaskBotoesClicaveis))
                        {
                            // Buttons are told apart by substrings of the hit object's name; the
                            // else-if chain stops at the first match, so a name containing two
                            // keys triggers only the one tested first.
                            string atualObject = hit.transform.gameObject.name;
                            //Todas as portas, tanto visíveis quanto invisíveis
                            if (atualObject.Contains("AR1X"))
                            {
                                scritptPortas.AbreFechaPortaDir1();
                            }
                            else if (atualObject.Contains("AR2X"))
                            {
                                scritptPortas.AbreFechaPortaDir2();
                            }
                            else if (atualObject.Contains("AR3X"))
                            {
                                scritptPortas.AbreFechaPortaDir3();
                            }
                            else if (atualObject.Contains("AR4X"))
                            {
                                scritptPortas.AbreFechaPortaDir4();
                            }
                            else if (atualObject.Contains("AL1X"))
                            {
                                scritptPortas.AbreFechaPortaEsq1();
                            }
                            else if (atualObject.Contains("AL2X"))
                            {
                                scritptPortas.AbreFechaPortaEsq2();
                            }
                            else if (atualObject.Contains("AL3X"))
                            {
                                scritptPortas.AbreFechaPortaEsq3();
                            }
                            else if (atualObject.Contains("AL4X"))
                            {
                                scritptPortas.AbreFechaPortaEsq4();
                            }
                            else if (atualObject.Contains("AHBKX"))
                            {
                                ClicouFreioDeMao();
                            }
                            else if (atualObject.Contains("AWBF1") || atualObject.Contains("MUWIP2"))
                            {
                                // Both wiper checks also accept a second name, so two differently
                                // named objects can drive the same wiper action; the fast-wiper
                                // test comes before the normal one.
                                ClicouLimpadoresRapidos();
                            }
                            else if (atualObject.Contains("AWB1X") || atualObject.Contains("MUWIP1"))
                            {
                                ClicouLimpadores();
                            }
                            else if (atualObject.Contains("ABLBX"))
                            {
                                ClicouFarolBaixo();
                            }
                            else if (atualObject.Contains("ABHBX"))
                            {
                                ClicouFarolAlto();
                            }
                            else if (atualObject.Contains("ABL1X") || atualObject.Contains("MUL1"))
                            {
                                ClicouLuzInterna1();
                            }
                            else if (atualObject.Contains("ABL2X") || atualObject.Contains("MUL2"))
                            {
                                ClicouLuzInterna2();
                            }
                            else if (atualObject.Contains("ABL3X") || atualObject.Contains("MUL3"))
                            {
                                ClicouLuzInterna3();
                            }
                            else if (atualObject.Contains("ASUX"))
                            {
                                ClicouAbrirParasolASU();
                            }
                            else if (atualObject.Contains("AWBKX"))
                            {
                                // Either window object toggles both window groups together, so the
                                // two groups flip as one whenever they start in the same state.
                                ClicouAbrirJanelasAWFR();
                                ClicouAbrirJanelasAWBK();
                            }
                            else if (atualObject.Contains("AWFRX"))
                            {
                                ClicouAbrirJanelasAWFR();
                                ClicouAbrirJanelasAWBK();
                            }
                            else if (atualObject.Contains("AWDX"))
                            {
                                ClicouAbrirJanelasAWD();
                            }
                            else if (atualObject.Contains("AEM1X"))
                            {
                                ClicouAbrirTampoesAEM1();
                            }
                            else if (atualObject.Contains("AKEYX"))
                            {
                                ClicouChaveAKEY();
                            }
                            else if (atualObject.Contains("AAUDX"))
                            {
                                ClicouMarchaD();
                            }
                            else if (atualObject.Contains("AAUNX"))
                            {
                                ClicouMarchaN();
                            }
                            else if (atualObject.Contains("AAURX"))
                            {
                                ClicouMarchaR();
                            }
                            else if (atualObject.Contains("AIRC1"))
                            {
                                ClicouLigaDesligaArCondicionado();
                            }
                            else if (atualObject.Contains("AIRC5"))
                            {
                                ClicouArCondicionadoTemperaturaDown();
                            }
                            else if (atualObject.Contains("AIRC6"))
                            {
                                ClicouArCondicionadoTemperaturaUp();
                            }
                            else if (atualObject.Contains("AIRC9"))
                            {
                                ClicouArCondicionadoVentilador();
                            }
                        }
                    }
                }
            #endregion
            #region Controles de teclado
                // GetButtonUp fires on release, and the else-if chain lets only one of these
                // actions run per frame; pressing two mapped keys at once handles only the earlier
                // one in this list.
                if (Input.GetButtonUp(CyveviaInputConstants.strTurnOnElectric))
                {
                    ClicouLigaDesligaOnibus();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strHighBeam))
                {
                    ClicouFarolAlto();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strLowBeam))
                {
                    ClicouFarolBaixo();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strLeftBlinker))
                {
                    ClicouSetaEsquerda();
                }else if (Input.GetButtonUp(CyveviaInputConstants.strRightBlinker))
                {
                    ClicouSetaDireita();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strTurnOffBlinkers))
                {
                    DesligaTodasAsSetas();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strWipers))
                {
                    // The same wiper key picks the fast mode while the general modifier is held
                    // and the normal mode otherwise.
                    if (MEPCONTROL.apertandoTeclaModificadoraGeral())
                    {
                        ClicouLimpadoresRapidos();
                    }
                    else
                    {
                        ClicouLimpadores();
                    }
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strEmergencyLights))
                {
                    ClicouPiscaAlerta();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strInternalLights1))
                {
                    ClicouLuzInterna1();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strInternalLights2))
                {
                    ClicouLuzInterna2();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strInternalLights3))
                {
                    ClicouLuzInterna3();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strHandbrake))
                {
                    ClicouFreioDeMao();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strOpenWindows))
                {
                    ClicouAbrirJanelasAWBK();
                    ClicouAbrirJanelasAWFR();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strOpenDriverWindow))
                {
                    ClicouAbrirJanelasAWD();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strOpenEmergencyExit))
                {
                    ClicouAbrirTampoesAEM1();
                }
                else if (Input.GetButtonUp(CyveviaInputConstants.strParasol))
                {
                    ClicouAbrirParasolASU();
                }
                // The gear keys sit in a separate chain after the main one, so on EVP5 a gear
                // change can happen in the same frame as another key action.
                if (scriptCarroTipo == tipoControleCarro.EVP5)
                {
                    if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticNeutral))
                    {
                        ClicouMarchaN();
                    }
                    else if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticDrive))
                    {
                        ClicouMarchaD();
                    }
                    else if (Input.GetButtonUp(CyveviaInputConstants.strAutomaticReverse))
                    {
                        ClicouMarchaR();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Runs the interior-view work: the needle and wheel animation plus on-screen mirror and
        /// reverse cameras while the interior camera is active, and switching all of them off
        /// otherwise.
        /// </summary>
        void ProcessaCameraInterna()
        {
                // Needles are only animated while the interior camera is in use, so in exterior
                // views they keep their last pose.
                if (MEPCONTROL.ehCameraInterna)
                {
                    if (!terceirizarAnimacoes)
                    {
                        AnimaPonteiros();
                    }
                    //Espelhos
                    //Esquerda
                    if (usarEspelhoEsq)
                    {
                        // The mirror camera object's world position is projected into
                        // cameraAtual's viewport, where 0..1 on x and y means inside the screen.
                        posicaoEspelhoEsqViewport = cameraAtual.WorldToViewportPoint(camEspEsq.transform.position);
                        // Clamp01 returns the value unchanged only when it already lies in 0..1,
                        // so this equality test is an in-range check; for example x = 1.2 clamps
                        // to 1, the test fails and the mirror is disabled.
                        if ((Mathf.Clamp01(posicaoEspelhoEsqViewport.x) == posicaoEspelhoEsqViewport.x) && (Mathf.Clamp01(posicaoEspelhoEsqViewport.y) == posicaoEspelhoEsqViewport.y))
                        {
                            camEspEsq.SetActive(usarEspelhoEsq);
                        }
                        else
                        {
                            camEspEsq.SetActive(false);
                        }
                    }
                    //Direita
                    if (usarEspelhoDir)
                    {
                        posicaoEspelhoDirViewport = cameraAtual.WorldToViewportPoint(camEspDir.transform.position);
                        if ((Mathf.Clamp01(posicaoEspelhoDirViewport.x) == posicaoEspelhoDirViewport.x) && (Mathf.Clamp01(posicaoEspelhoDirViewport.y) == posicaoEspelhoDirViewport.y))
                        {
                            camEspDir.SetActive(usarEspelhoDir);
                        }
                        else
                        {
                            camEspDir.SetActive(false);
                        }
                    }
                    //Meio
                    if (usarEspelhoMeio)
                    {
                        posicaoEspelhoMeioViewport = cameraAtual.WorldToViewportPoint(camEspMeio.transform.position);
                        if ((Mathf.Clamp01(posicaoEspelhoMeioViewport.x) == posicaoEspelhoMeioViewport.x) && (Mathf.Clamp01(posicaoEspelhoMeioViewport.y) == posicaoEspelhoMeioViewport.y))
                        {
                            camEspMeio.SetActive(usarEspelhoMeio);
                        }
                        else
                        {
                            camEspMeio.SetActive(false);
                        }
                    }
                    //Câmera Ré
                    if (temCameraRe)
                    {
                        // The reverse camera and its screen renderer follow luzDeReAtivada, so
                        // they show only while that flag is on.
                        try
                        {
                            camEspRe.SetActive(luzDeReAtivada);
                            rendererTelaCameraRe.enabled = luzDeReAtivada;
                        }
                        catch { }
                    }
                }
                else
                {
                    //Desliga todas as câmeras internas
                    try { camEspEsq.SetActive(false); } catch { }
                    // Each side mirror is switched off in its own try, so a missing mirror object
                    // does not stop the others.
                    try { camEspDir.SetActive(false); } catch { }
                    try { camEspMeio.SetActive(false); } catch { }
                    // The reverse camera is switched off outside a try, so when temCameraRe is set
                    // camEspRe has to be assigned or this line throws.
                    if (temCameraRe)
                    {
                        camEspRe.SetActive(false);
                    }
                }
        }

        /// <summary>
        /// Sets tahParado from speedAbsoluta as last written by Update; FixedUpdate may run zero or
        /// several times per frame, so it always reflects the most recent Update reading.
        /// </summary>
        void FixedUpdate()
        {
    #region Detecção Parado
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                // EVP5 counts anything up to 0.01 as stopped, so small rigidbody drift still reads
                // as stopped; the other back end needs exactly zero.
                tahParado = speedAbsoluta <= 0.01f;
            }
            else{
                tahParado = speedAbsoluta == 0f;
            }
    #endregion
        }

        /// <summary>
        /// Compares the current speed with the previous sample and then stores the current one, so
        /// each call looks at the change since the last call; two calls with no new speed in
        /// between leave both flags false.
        /// </summary>
        void AtualizaEstadoVelocidade()
        {
    #region Estados de Velocidade
        // Equal speeds set neither flag, so at constant speed or while stopped the bus is neither
        // gaining nor losing speed.
        tahPerdendoVelocidade = speedAbsoluta < speedAbsolutaAnterior;
        tahGanhandoVelocidade = speedAbsoluta > speedAbsolutaAnterior;
        speedAbsolutaAnterior = speedAbsoluta;
    #endregion
        }

        /// <summary>
        /// Per-frame driver: input first, so toggles made this frame are visible to the light and
        /// sound steps that follow, then vehicle readings, brake and voice flags, cameras, sound
        /// and the animation steps.
        /// </summary>
        void Update()
        {
            #region Pega inputs relevantes
            ProcessaInput();
            #endregion
            #region Pega velocidades
            // The EVP5 back end is read through the rigidbody, the audio script and the driving
            // script; the other back end packs all values into vpBase.data indexed by two numbers.
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                // Velocity magnitude is in units per second and multiplying by 3.6 gives km/h; for
                // example 10 gives 36 km/h.
                speedAbsoluta = Mathf.Abs(corpoRigido.velocity.magnitude);
                speedkmh = Mathf.Abs(speedAbsoluta * 3.6f);
                busRPM = scriptAudio.simulatedEngineRpm;
                busMaxRPM = scriptAudio.engine.maxRpm;
                busSteer = scriptDirigivel.steerInput;
                busAcelerador = scriptDirigivel.throttleInput;
                busFreio = scriptDirigivel.brakeInput;
                busFreioDeMao = scriptDirigivel.handbrakeInput;
                busMarchaAutomatica = scriptAudio.m_gear;
                busMarchaManual = scriptAudio.m_gear;
            }
            else
            {
                // The raw speed value is divided by 1000 before the km/h conversion, and steering,
                // throttle, brake and handbrake are divided by 10000.
                speedAbsoluta = Mathf.Abs(vpBase.data.Get(1, 0) / 1000.0f);
                speedkmh = Mathf.Abs(speedAbsoluta * 3.6f);
                busRPM = vpBase.data.Get(1, 1) / 1000.0f;
                // This back end provides no maximum RPM here, so 4000 is used as the full scale of
                // the RPM needle.
                busMaxRPM = 4000;
                busSteer = vpBase.data.Get(0, 0) / 10000.0f;
                busAcelerador = vpBase.data.Get(0, 1) / 10000.0f;
                // With the wheel controller type the brake comes from vpBase; with any other
                // controller it comes from the value CyveviaMobileControls exposes.
                if(CyveviaMobileControls.tipoControleEscolhido == CyveviaMobileControls.tdsControles.volanteLogitech || CyveviaMobileControls.tipoControleEscolhido == CyveviaMobileControls.tdsControles.volanteLogitech)
                {
                    busFreio = vpBase.data.Get(0, 2) / 10000.0f;
                }
                else
                {
                    busFreio = CyveviaMobileControls.inputFreio;
                }
                busFreioDeMao = vpBase.data.Get(0, 3) / 10000.0f;
                // A manual gearbox fills only busMarchaManual and an automatic fills only
                // busMarchaAutomatica, so the other field keeps its old value.
                if (ehCambioManual)
                {
                    busMarchaManual = vpBase.data.Get(0, 5);
                }
                else
                {
                    busMarchaAutomatica = vpBase.data.Get(0, 6);
                    // Raw automatic codes 2, 3 and 4 map to NDR values 2, 0 and 1; any other code
                    // leaves NDR at its previous value.
                    switch (busMarchaAutomatica)
                    {
                        case 2:
                            {
                                NDR = 2;
                                break;
                            }
                        case 3:
                            {
                                NDR = 0;
                                break;
                            }
                        case 4:
                            {
                                NDR = 1;
                                break;
                            }
                    }
                }
                // The previous engine state is saved before the new one is read so that a change
                // can be spotted on the frame it happens.
                motorTavaLigado = motorLigado;
                motorLigado = vpBase.data.Get(1, 3) == 1;
                // The start or stop sound and the ignition-key refresh run once per change, never
                // while the engine just stays on or off.
                if (motorTavaLigado && !motorLigado)
                {
                    TocaSom(ASsomDesligandoMotor);
                    AtualizaChaveIgnicao();
                }
                else if (!motorTavaLigado && motorLigado)
                {
                    TocaSom(ASsomLigandoMotor);
                    AtualizaChaveIgnicao();
                }
            }
            #endregion
            //Som: frenagem
            if (busFreio > 0 && busAcelerador <= 0)
            {
                // Braking with no throttle arms the release sound, and a brake above 0.5 marks it
                // as a hard press; for example 0.8 sets both flags.
                tavaFreiando = true;
                if (busFreio > 0.5f)
                {
                    tavaFreiandoFundo = true;
                }
            }
            else if (((busFreio == 0) && tavaFreiando))
            {
                // When the brake returns to zero after a hard press the sound plays once; if the
                // brake only eased from 0.8 to 0.3 the hard flag stays set and still fires on full
                // release.
                if (tavaFreiandoFundo)
                {
                    TocaFreioPisada();
                    tavaFreiandoFundo = false;
                }
                tavaFreiando = false;
            }
            else
            {
                // Any other case, such as brake and throttle held together, clears both flags, so
                // no release sound plays for that press.
                tavaFreiandoFundo = false;
                tavaFreiando = false;
            }
            #region Estados de velocidade / CYVEVIAForceAIStop
            // The voice flags are only computed when a voice script is present, and the whole
            // block sits in one try, so an exception leaves the remaining flags at their previous
            // values for that frame.
            if (temScriptVoz)
            {
                try
                {
                    // Driving between 5 km/h and minSpeedToComplain counts as slow; dropping below
                    // 5 km/h or going above the limit resets the timer to zero.
                    veSeTahDevagar = (speedkmh >= 5 && speedkmh <= minSpeedToComplain);
                    if (veSeTahDevagar)
                    {
                        // The timer adds real time each frame, so for example 15 seconds of slow
                        // driving reaches tempoTahDevagarParaFalar whatever the frame rate.
                        contadorTahDevagar = contadorTahDevagar + Time.deltaTime;
                    }
                    else
                    {
                        contadorTahDevagar = 0f;
                    }
                    float tempoTahDevagarParaFalar = 15f;
                    // The forward raycast only runs once the slow timer has passed 15 seconds,
                    // which keeps the physics query off the normal frames.
                    if (contadorTahDevagar > tempoTahDevagarParaFalar)
                    {
                        posicaoCentroRaioBus = transform.TransformPoint(0, 0, 0);
                        // The direction vector's length does not limit the cast; the 30 passed as
                        // maxDistance does, so only objects within 30 units ahead of the bus's
                        // origin count.
                        forwardRay = transform.TransformDirection(Vector3.forward) * 30f;
                        if (Physics.Raycast(posicaoCentroRaioBus, forwardRay, out hitFrente, 30f))
                        {
                            // Only colliders tagged AIBus or CYVEVIAForceAIStop suppress the slow
                            // complaint; any other hit counts as a clear road.
                            if (hitFrente.collider.gameObject.CompareTag("AIBus") || hitFrente.collider.gameObject.CompareTag("CYVEVIAForceAIStop"))
                            {
                                //tem onibus ou caminhão AI à frente, não falar nada
                                temCarroOuSemaforoAFrente = true;
                            }
                            else
                            {
                                temCarroOuSemaforoAFrente = false;
                            }
                        }
                        else
                        {
                            temCarroOuSemaforoAFrente = false;
                        }
                    }
                    else
                    {
                        temCarroOuSemaforoAFrente = false;
                    }
                    // Something blocking the way cancels the slow flag even after the timer has
                    // run out.
                    if (temCarroOuSemaforoAFrente)
                    {
                        tahDevagar = false;
                    }
                    else
                    {
                        // With slow complaints disabled the timer is held at zero, so re-enabling
                        // them starts a fresh 15 second count.
                        if (podeReclamarVelocidadeBaixa)
                        {
                            tahDevagar = contadorTahDevagar >= tempoTahDevagarParaFalar;
                        }
                        else
                        {
                            contadorTahDevagar = 0f;
                            tahDevagar = false;
                        }
                    }
                    //tahMuitoRapido
                    if (podeReclamarVelocidadeAlta)
                    {
                        // The fast flag is set on any frame at or above maxSpeedToComplain and has
                        // no timer.
                        tahMuitoRapido = speedkmh >= maxSpeedToComplain;
                    }
                    else
                    {
                        tahMuitoRapido = false;
                    }
                    //tahFreiandoBruscamente
                    if (busFreio >= 0.95f && speedkmh >= 20f)
                    {
                        // A near-full brake (0.95 or more) at 20 km/h or more adds elapsed time;
                        // easing off or slowing below 20 km/h resets it.
                        contadorFreioBrusco = contadorFreioBrusco + Time.deltaTime;
                        if (freioDeMaoAtivado)
                        {
                            // With the handbrake on each frame adds a full extra second, so the
                            // 1.5 threshold is reached on the second frame; for example 1/60 + 1 =
                            // 1.017 after one frame and about 2.03 after two.
                            contadorFreioBrusco = contadorFreioBrusco + 1f;
                        }
                    }
                    else
                    {
                        contadorFreioBrusco = 0f;
                    }
                    // Without the handbrake about 1.5 seconds of near-full braking are needed,
                    // roughly 90 frames at 60 per second.
                    tahFreiandoBruscamente = contadorFreioBrusco >= 1.5f;
                }
                catch { }
            }
            #endregion
            //Câmera Interna (Desligar todas se ela estiver desativada)
            ProcessaCameraInterna();
            //Processa sons
            ProcessaSom();
            //Processa os animadores
            //A cada 500 milisegundos:
            //ProcessaLuzesLentas, ProcessaAnimacoesLentas
            //FazAnimações aqui
            if (!terceirizarAnimacoes)
            {
                // When animations are not handed off, elapsed time is accumulated to run the slow
                // light and animation steps about twice per second.
                contadorSegundosTicTac = (contadorSegundosTicTac + Time.deltaTime);
                if (contadorSegundosTicTac >= 0.5f)
                {
                    // The counter goes back to zero instead of subtracting 0.5, so any overshoot
                    // is dropped and the slow steps run at most once per frame.
                    contadorSegundosTicTac = 0f;
                    ProcessaLuzesLentas();
                    ProcessaAnimacoesLentas();
                }
                // Fast lights and the air conditioning run every frame, unlike the slow steps
                // above.
                ProcessaLuzesRapidas();
                if (temArCondicionado)
                {
                    ProcessaArCondicionado();
                }
                // Distance since ultimaPosicao is added to both the trip and total counters before
                // AcertaUltimaPosicao is called, so the gap is measured from the stored position
                // and not from this frame's.
                float distAteUltimaPosicao = Vector3.Distance(transform.position, ultimaPosicao);
                distPercorrida = distPercorrida + distAteUltimaPosicao;
                distPercorridaTotal = distPercorridaTotal + distAteUltimaPosicao;
                AcertaUltimaPosicao();
                FazAnimacoes();
            }
        }

        void MostraOcultaJanelasAWBK()
        {
#pragma warning disable CS0168
            // Any exception, such as a null array or element, ends the update where it happens, so
            // renderers after that point keep their previous enabled state.
            try
            {
                if (animarJanelasAWBK)
                {
                    int i;
                    bool mostrarJanelaABERTA;
                    bool mostrarJanelaFECHADA;
                    for (i = 0; i <= (janelasAWBKXON.Length) - 1; i++)
                    {
                        // Every ON renderer starts from the open flag, so all of them show when
                        // the windows are open.
                        mostrarJanelaABERTA = janelasAWBKabertas;
                        if (!MEPCONTROL.TahChovendo)
                        {
                            // When it is not raining, renderers whose object name contains ZTWN
                            // are hidden in both arrays, whatever the window state; when it is
                            // raining they follow the open flag like the rest.
                            if ((janelasAWBKXON[i].gameObject.name.Contains("ZTWN")))
                            {
                                mostrarJanelaABERTA = false;
                            }
                        }
                        janelasAWBKXON[i].enabled = mostrarJanelaABERTA;
                    }
                    for (i = 0; i <= (janelasAWBKXOFF.Length) - 1; i++)
                    {
                        // The OFF renderers show the opposite state, so for normal objects exactly
                        // one of each open/closed pair is visible.
                        mostrarJanelaFECHADA = !janelasAWBKabertas;
                        if (!MEPCONTROL.TahChovendo)
                        {
                            if ((janelasAWBKXOFF[i].gameObject.name.Contains("ZTWN")))
                            {
                                mostrarJanelaFECHADA = false;
                            }
                        }
                        janelasAWBKXOFF[i].enabled = mostrarJanelaFECHADA;
                    }
                }
            }
            catch { };
#pragma warning restore CS0168
        }

        /// <summary>
        /// Flips the stored window state and redraws at once; because it toggles, calling it twice
        /// in one frame returns to the starting state, which is why input code calls it only once
        /// per click or key release.
        /// </summary>
        public void ClicouAbrirJanelasAWBK()
        {
            janelasAWBKabertas = !janelasAWBKabertas;
            MostraOcultaJanelasAWBK();
        }
    }
}
