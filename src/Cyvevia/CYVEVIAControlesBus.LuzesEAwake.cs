/*
 * Holds the light, sound, reset and lifecycle handlers of the bus controller. A lamp is switched
 * by setting its flag and then calling a refresh method. That method pushes the flag to the lit
 * materials through ProcessaMaterialIluminado and to the light GameObjects. Because
 * DesligaTodasAsLuzes and LigaDesligaOnibus act on the current flags, callers set the flags first.
 * Awake gets sibling components, reads mirror and camera preferences, inserts a container above
 * the cockpit camera and loads per-bus counters. OnDestroy writes those counters back together
 * with the animated-part states. DesativaAnimacoes puts every animated control into its resting
 * pose for the lite mode.
 */
using UnityEngine;

namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {
        /// <summary>
        /// Clears the left indicator: its flag, its three materials and both left light objects,
        /// each light in its own try so a missing one is skipped. acabouDeDesativarAsSetas is
        /// raised only when the right indicator is also off.
        /// </summary>
        private void LigaDesligaSetaDireita()
        {
            setaEsquerdaAtivada = false;
            if (!setaDireitaAtivada)
                acabouDeDesativarAsSetas = true;
            ProcessaMaterialIluminado(MAtexObjSetasE, false, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexObjSetasET1, false, corBranco, texLanternasExtAcesas);
            ProcessaMaterialIluminado(MAtexObjSetasEF1, false, corBranco, texLanternasExtAcesas);
            try
            {
                objluzSetaEsquerda.SetActive(false);
            }
            catch
            {
            }
            try
            {
                objluzSetaEsquerdaF1.SetActive(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets the indicator state completely: the side and reset counters go to 0 and the left,
        /// right and hazard flags are cleared. When terceirizarAnimacoes is set, the visual part is
        /// skipped and only these fields change.
        /// </summary>
        private void DesligaTodasAsSetas()
        {
            setaFoiProLado = 0;
            contadorResetSetas = 0;
            setaEsquerdaAtivada=false;
            setaDireitaAtivada=false;
            piscaAlertaAtivado=false;
            if (!terceirizarAnimacoes)
            {
                ProcessaMaterialIluminado(MAtexObjSetasD, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasDT1, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasDF1, false, corBranco, texLanternasExtAcesas);
                // Both sides share one try; a null right light skips the left call as well.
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

                ProcessaMaterialIluminado(MAtexObjSetasE, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasET1, false, corBranco, texLanternasExtAcesas);
                ProcessaMaterialIluminado(MAtexObjSetasEF1, false, corBranco, texLanternasExtAcesas);

                // Every dashboard indicator lamp goes dark, and then AtualizaSetaAnimada updates
                // the animated stalk from the flags cleared above.
                ProcessaMaterialIluminado(MAtexPaiSetas, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasD, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasE, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasF1, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasDF1, false, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiSetasEF1, false, corBranco, imgPainelAceso);

                AtualizaSetaAnimada();
            }
        }

        /// <summary>
        /// Pushes the flag of lamp 1, 2 or 3 to its three materials and its light objects; any
        /// other number does nothing. The materials are always updated, while the light objects
        /// depend on usarLuzLeveNoBusao.
        /// </summary>
        private void LigaDesligaLuzInterna(int numeroDaLuz)
        {
            switch (numeroDaLuz)
            {
                case 1: //Luz Interna 1
                {
                    ProcessaMaterialIluminado(MAtexObjLuzInterna1, luzInterna1Ativada, corBranco, texLampadasAcesa);
                    ProcessaMaterialIluminado(MAtexObjLuzInterna1T1, luzInterna1Ativada, corBranco,
                        texLampadasAcesa);
                    ProcessaMaterialIluminado(MAtexObjLuzInterna1F1, luzInterna1Ativada, corBranco,
                        texLampadasAcesa);

                    try
                    {
                        // In light mode, lamp 1 drives a single shared mobile light instead of its
                        // own light objects, while lamps 2 and 3 toggle no light objects at all.
                        if (MEPCONTROL.usarLuzLeveNoBusao)
                        {
                            try
                            {
                                objLuzInternaUnicaMobile.SetActive(luzInterna1Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objLuzInternaUnicaMobileF1.SetActive(luzInterna1Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objLuzInternaUnicaMobileT1.SetActive(luzInterna1Ativada);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                objluzInterna1.SetActive(luzInterna1Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objluzInterna1F1.SetActive(luzInterna1Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objluzInterna1T1.SetActive(luzInterna1Ativada);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }

                    break;
                }

                case 2: //Luz Interna 2
                {
                    ProcessaMaterialIluminado(MAtexObjLuzInterna2, luzInterna2Ativada, corBranco, texLampadasAcesa);
                    ProcessaMaterialIluminado(MAtexObjLuzInterna2T1, luzInterna2Ativada, corBranco,
                        texLampadasAcesa);
                    ProcessaMaterialIluminado(MAtexObjLuzInterna2F1, luzInterna2Ativada, corBranco,
                        texLampadasAcesa);

                    try
                    {
                        // The real light objects for lamp 2 are switched only outside light mode;
                        // in light mode only the materials change.
                        if (!MEPCONTROL.usarLuzLeveNoBusao)
                        {
                            try
                            {
                                objluzInterna2.SetActive(luzInterna2Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objluzInterna2F1.SetActive(luzInterna2Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objluzInterna2T1.SetActive(luzInterna2Ativada);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }

                    break;
                }

                case 3: //Luz Interna 3
                {
                    ProcessaMaterialIluminado(MAtexObjLuzInterna3, luzInterna3Ativada, corBranco, texLampadasAcesa);
                    ProcessaMaterialIluminado(MAtexObjLuzInterna3T1, luzInterna3Ativada, corBranco,
                        texLampadasAcesa);
                    ProcessaMaterialIluminado(MAtexObjLuzInterna3F1, luzInterna3Ativada, corBranco,
                        texLampadasAcesa);

                    try
                    {
                        if (!MEPCONTROL.usarLuzLeveNoBusao)
                        {
                            try
                            {
                                objluzInterna3.SetActive(luzInterna3Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objluzInterna3F1.SetActive(luzInterna3Ativada);
                            }
                            catch
                            {
                            }

                            try
                            {
                                objluzInterna3T1.SetActive(luzInterna3Ativada);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Clears the headlight, indicator, wiper and cabin lamp flags before calling the refresh
        /// methods, because those methods apply whatever the flags currently hold; with the order
        /// reversed, the old state would be applied again. The handbrake lamp is turned off as
        /// well.
        /// </summary>
        private void DesligaTodasAsLuzes()
        {
            DesligaTodasAsSetas();
            farolAltoAceso = false;
            farolBaixoAceso = false;
            setaDireitaAtivada = false;
            setaEsquerdaAtivada = false;
            piscaAlertaAtivado = false;
            limpadoresAtivados = false;
            luzInterna1Ativada = false;
            luzInterna2Ativada = false;
            luzInterna3Ativada = false;
            LigaDesligaFarolBaixo();
            LigaDesligaFarolAlto();
            LigaDesligaLuzInterna(1);
            LigaDesligaLuzInterna(2);
            LigaDesligaLuzInterna(3);
            ProcessaMaterialIluminado(MAtexPaiFreioMaoLuz, false, corBranco, imgPainelAceso);
            ProcessaMaterialIluminado(MAtexPaiFreioMaoLuzF1, false, corBranco, imgPainelAceso);
        }

        /// <summary>
        /// Applies onibusLigado, which the caller sets beforehand. Switching on stops the
        /// power-down sound before playing the power-up one, and lights the handbrake lamp when the
        /// handbrake is on. Switching off does the reverse and also turns off every light and the
        /// air conditioning.
        /// </summary>
        private void LigaDesligaOnibus()
        {
            if (onibusLigado)
            {
                try
                {
                    ASsomDesligandoEletrica.Stop();
                }
                catch
                {
                }

                TocaSom(ASsomLigandoEletrica);

                // For EVP5 the engine sound follows the electrical state.
                if (scriptCarroTipo == tipoControleCarro.EVP5)
                    LigaDesligaMotorEVP5();

                ProcessaMaterialIluminado(MAtexPaiFreioMaoLuz, freioDeMaoAtivado, corBranco, imgPainelAceso);
                ProcessaMaterialIluminado(MAtexPaiFreioMaoLuzF1, freioDeMaoAtivado, corBranco, imgPainelAceso);
            }
            else
            {
                try
                {
                    ASsomLigandoEletrica.Stop();
                }
                catch
                {
                }

                TocaSom(ASsomDesligandoEletrica);

                if (scriptCarroTipo == tipoControleCarro.EVP5)
                    LigaDesligaMotorEVP5();

                DesligaTodasAsLuzes();
                DesligaArCondicionadoAgora();
            }

            // The signs, and the panel and interior materials below, follow onibusLigado in both
            // directions.
            scriptLetreiro.LigaDesligaLetreiros(onibusLigado);

            if (!terceirizarAnimacoes)
            {
                ProcessaMaterialIluminado(MAtexObjetosAcesosBusaoLigado, onibusLigado, corBranco, imgInteriorAceso);
                ProcessaMaterialIluminado(MAtexObjetosAcesosBusaoLigadoT1, onibusLigado, corBranco, imgInteriorAceso);
                ProcessaMaterialIluminado(MAtexObjetosAcesosBusaoLigadoF1, onibusLigado, corBranco, imgInteriorAceso);

                ProcessaMaterialIluminado(MAtexPainelAceso, onibusLigado, corMeio, imgFundoPainelAceso);
                ProcessaMaterialIluminado(MAtexPainelAcesoF1, onibusLigado, corMeio, imgFundoPainelAceso);

                ProcessaMaterialIluminado(MApntVelocidade, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntRPM, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntNaoAnimados, onibusLigado, corMeio, imgPonteirosAcesos);
                // The multi-needle gauges are lit only when their animation is enabled; each list
                // shares one try, so a null entry stops the rest of that list.
                if (animarVelocidadeNovoPPSD)
                {
                    try
                    {
                        foreach (var o in ponteirosVelocidadePPSD)
                        {
                            ProcessaMaterialIluminado(o.material, onibusLigado, corMeio, imgPonteirosAcesos);
                        }
                    }
                    catch
                    {
                    }
                }

                if (animarRPMNovoPPRPM)
                {
                    try
                    {
                        foreach (var o in ponteirosRPMPPRPM)
                        {
                            ProcessaMaterialIluminado(o.material, onibusLigado, corMeio, imgPonteirosAcesos);
                        }
                    }
                    catch
                    {
                    }
                }

                ProcessaMaterialIluminado(MApntVelocidadeF1, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntRPMF1, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MApntNaoAnimadosF1, onibusLigado, corMeio, imgPonteirosAcesos);
                ProcessaMaterialIluminado(MAtexcambioAAUDXON, onibusLigado, corBranco, texBotoesCambio);
                ProcessaMaterialIluminado(MAtexcambioAAUDXOFF, onibusLigado, corBranco, texBotoesCambio);
                ProcessaMaterialIluminado(MAtexcambioAAUNXON, onibusLigado, corBranco, texBotoesCambio);
                ProcessaMaterialIluminado(MAtexcambioAAUNXOFF, onibusLigado, corBranco, texBotoesCambio);
                ProcessaMaterialIluminado(MAtexcambioAAURXON, onibusLigado, corBranco, texBotoesCambio);
                ProcessaMaterialIluminado(MAtexcambioAAURXOFF, onibusLigado, corBranco, texBotoesCambio);


                try
                {
                    objLuzEletricaLigada.SetActive(onibusLigado);
                }
                catch
                {
                }

                try
                {
                    objLuzEletricaLigadaT1.SetActive(onibusLigado);
                }
                catch
                {
                }

                AtualizaChaveIgnicao();
            }
        }

        /// <summary>
        /// Plays the engine start sound when the bus is powered and the stop sound otherwise; the
        /// type check repeats the callers' own check, so a call on a VPPRO bus does nothing.
        /// </summary>
        void LigaDesligaMotorEVP5()
        {
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                if (onibusLigado)
                {
                    TocaSom(ASsomLigandoMotor);
                }
                else
                    TocaSom(ASsomDesligandoMotor);
            }
        }

        /// <summary>
        /// Shows or hides each mirror camera according to its preference flag and applies the
        /// render distances; each step has its own try, so a missing camera skips only that step.
        /// </summary>
        private void AtualizaEspelhosMobile()
        {
            try
            {
                camEspEsq.SetActive(usarEspelhoEsq);
            }
            catch
            {
            }

            try
            {
                camEspDir.SetActive(usarEspelhoDir);
            }
            catch
            {
            }

            try
            {
                camEspMeio.SetActive(usarEspelhoMeio);
            }
            catch
            {
            }

            try
            {
                camEspEsq.GetComponent<Camera>().farClipPlane = distRenderEspelhoEsq;
            }
            catch
            {
            }

            try
            {
                camEspDir.GetComponent<Camera>().farClipPlane = distRenderEspelhoDir;
            }
            catch
            {
            }
        }
        
        public void TocaValidador()
        {
            // The validator sound does not restart while it is still playing, so repeated calls
            // during playback are ignored.
            if (ASsomValidador != null && !ASsomValidador.isPlaying)
                TocaSom(ASsomValidador);
        }
        
        /// <summary>
        /// Increments the session count, this bus's running total and the total for all buses; the
        /// last two are loaded in Awake and saved by SalvaCatracados.
        /// </summary>
        public void AddUmPassageiroNaContagem()
        {
            qtdeCatracadosSessao += 1;
            qtdeCatracadosEsteBusTotal += 1;
            qtdeCatracadosGeral += 1;
        }

        public void TocaCatraca()
        {
            // The turnstile reacts only when its sound is idle; with the animation enabled, it
            // starts the turnstile movement and schedules ParaCatracaATU1 after
            // tempoResetCatracaATU1 seconds.
            if (ASsomCatraca != null && !ASsomCatraca.isPlaying)
            {
                TocaSom(ASsomCatraca);

                if (animarCatracaATU1)
                {
                    podeAnimarCatracaATU1 = true;
                    jaResetouCatracaATU1 = false;
                    Invoke("ParaCatracaATU1", tempoResetCatracaATU1);
                }
            }
        }

        public void TocaCampainha()
        {
            // The bell rings only while jaTocouCampainha is false. If an exit door is already
            // open, the request is marked as handled without sound. Otherwise the bell plays and
            // CobradorAvisaQueDesceuTodoMundo starts after 10 seconds and repeats every 3.
            if (jaTocouCampainha)
                return;
            if (scritptPortas.TemPortaDeSaidaAberta())
            {
                jaTocouCampainha = true;
                return;
            }

            jaTocouCampainha = true;
            TocaSom(ASsomCampainha);
            cobradorJaAvisouQueDesceuTodoMundo = false;
            InvokeRepeating("CobradorAvisaQueDesceuTodoMundo", 10f, 3f);
        }

        public void TocaFreioPisada()
        {
            try
            {
                // With multiple samples on, a clip is picked at random. Random.Range with int
                // bounds excludes the upper bound, so any index from 0 to Length-1 can come up,
                // for example 0 to 2 for three clips. An empty array throws, and the catch skips
                // the sound.
                if (usarMultiSomFreoPisada)
                {
                    ASsomFreioPisada.clip = multiSomFreioPisada[Random.Range(0, multiSomFreioPisada.Length)];
                }

                TocaSom(ASsomFreioPisada);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts every animated control into a fixed resting state: each animation flag is cleared,
        /// its On model hidden and its Off model shown, with each object in its own try so a
        /// missing one is skipped.
        /// </summary>
        private void DesativaAnimacoes()
        {
            animarFreioDeMaoAHBK = false;
            try
            {
                freioAHBKOn.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                freioAHBKOff.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarBtLuzABL1 = false;
            try
            {
                btABL1On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btABL1Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarBtLuzABL2 = false;
            try
            {
                btABL2On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btABL2Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarBtLuzABL3 = false;
            try
            {
                btABL3On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btABL3Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarBtFarolBaixoABLB = false;
            try
            {
                btABLBOn.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btABLBOff.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarBtFarolAltoABHB = false;
            try
            {
                btABHBOn.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btABHBOff.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtR1 = false;
            try
            {
                btPortaAR1On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAR1Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtR2 = false;
            try
            {
                btPortaAR2On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAR2Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtR3 = false;
            try
            {
                btPortaAR3On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAR3Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtR4 = false;
            try
            {
                btPortaAR4On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAR4Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtL1 = false;
            try
            {
                btPortaAL1On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAL1Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtL2 = false;
            try
            {
                btPortaAL2On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAL2Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtL3 = false;
            try
            {
                btPortaAL3On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAL3Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtL4 = false;
            try
            {
                btPortaAL4On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btPortaAL4Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtAWB1 = false;
            try
            {
                btLimpadorAWB1On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btLimpadorAWB1Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            animarbtAWBF1 = false;
            try
            {
                btLimpadorAWBF1On.gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                btLimpadorAWBF1Off.gameObject.SetActive(true);
            }
            catch
            {
            }

            // From here on, the array-based parts share a single try; a null array stops the
            // remaining resets and logs an error.
            try
            {
                animarJanelasAWBK = false;
                foreach (var o in janelasAWBKXON)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in janelasAWBKXOFF)
                {
                    o.gameObject.SetActive(true);
                }

                animarJanelasAWFR = false;
                foreach (var o in janelasAWFRXON)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in janelasAWFRXOFF)
                {
                    o.gameObject.SetActive(true);
                }

                animarJanelasAWD = false;
                foreach (var o in janelasAWDXON)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in janelasAWDXOFF)
                {
                    o.gameObject.SetActive(true);
                }

                animarLimpadoresNovoAWIP = false;
                foreach (var o in limpadoresAWIP)
                {
                    o.gameObject.SetActive(false);
                }

                // Of the wiper poses, only index 0 stays visible, the same rest pose set at start.
                limpadoresAWIP[0].gameObject.SetActive(true);

                // Both rain-glass variants are hidden and temVidrosChuva is cleared.
                temVidrosChuva = false;
                foreach (var o in vidroChuvaSmpMolhadaZTWN)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in vidroChuvaLimpoZTWC)
                {
                    o.gameObject.SetActive(false);
                }

                animarTampaoAEM1 = false;
                foreach (var o in tampoesAEM1XON)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in tampoesAEM1XOFF)
                {
                    o.gameObject.SetActive(true);
                }

                animarParasolASU = false;
                foreach (var o in parasolASUXON)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in parasolASUXOFF)
                {
                    o.gameObject.SetActive(true);
                }

                animarChaveDeSetaABLK = false;
                foreach (var o in chaveSetaABLKXOFF)
                {
                    o.gameObject.SetActive(true);
                }

                foreach (var o in chaveSetaABLKXONL)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in chaveSetaABLKXONR)
                {
                    o.gameObject.SetActive(false);
                }

                animarChaveIgnicaoAKEY = false;
                foreach (var o in chaveAKEYOFF)
                {
                    o.gameObject.SetActive(true);
                }

                foreach (var o in chaveAKEYON1)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in chaveAKEYON2)
                {
                    o.gameObject.SetActive(false);
                }

                animarCambioManual = false;
                foreach (var o in cambioAGB1)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in cambioAGB2)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in cambioAGB3)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in cambioAGB4)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in cambioAGB5)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in cambioAGB6)
                {
                    o.gameObject.SetActive(false);
                }

                foreach (var o in cambioAGBR)
                {
                    o.gameObject.SetActive(false);
                }

                // The manual lever's neutral model stays visible only for a manual gearbox, and
                // the automatic selector's base and Off buttons only for an automatic one; every
                // On button is hidden.
                foreach (var o in cambioAGBN)
                {
                    o.gameObject.SetActive(ehCambioManual);
                }

                animarCambioAutomatico = false;
                try
                {
                    cambioAAUBASE.gameObject.SetActive(!ehCambioManual);
                }
                catch
                {
                }

                try
                {
                    cambioAAUDXOFF.gameObject.SetActive(!ehCambioManual);
                }
                catch
                {
                }

                try
                {
                    cambioAAUDXON.gameObject.SetActive(false);
                }
                catch
                {
                }

                try
                {
                    cambioAAURXOFF.gameObject.SetActive(!ehCambioManual);
                }
                catch
                {
                }

                try
                {
                    cambioAAURXON.gameObject.SetActive(false);
                }
                catch
                {
                }

                try
                {
                    cambioAAUNXOFF.gameObject.SetActive(!ehCambioManual);
                }
                catch
                {
                }

                try
                {
                    cambioAAUNXON.gameObject.SetActive(false);
                }
                catch
                {
                }

                animarCatracaATU1 = false;
            }
            catch
            {
                Debug.LogError("Deu ruim ao desativar animacoes...");
            }
        }

        /// <summary>
        /// Unity calls Awake before Start, so the components, preferences and camera container set
        /// here are already in place when Start runs. ConfiguraBusaoTemp is called first.
        /// </summary>
        private void Awake()
        {
            ConfiguraBusaoTemp();
            // The steering wheel's maximum turn is fixed at 720 degrees, which replaces any
            // Inspector value.
            maxGrausGiroVolante = 720f;
            try
            {
                scritptPortas = GetComponent<CYVEVIACtrlPortasPeds>();
            }
            catch
            {
            }

            try
            {
                scriptLetreiro = GetComponent<TrocaItinerario>();
            }
            catch
            {
            }


            try
            {
                // A missing rigidbody logs an error, then reading its mass throws and the catch
                // leaves massaPadraoDoBusao unchanged.
                if (corpoRigido == null)
                {
                    Debug.LogError("FAVOR CONFIGURAR O CORPORIGIDO NO SCRIPT CyveviaControlesBus!");
                }

                massaPadraoDoBusao = corpoRigido.mass;
            }
            catch
            {
            }

            try
            {
                // A joint set in the Inspector is kept; otherwise the ConfigurableJoint on this
                // object is used, if there is one.
                if (jointArticulado1 == null)
                {
                    jointArticulado1 = GetComponent<ConfigurableJoint>();
                }
            }
            catch
            {
            }

            // Each mirror camera stays off unless its stored preference is 1; a missing key counts
            // as off.
            usarEspelhoEsq = CyveviaPrefs.GetInt("retrovisorEsq", 0) == 1;
            usarEspelhoDir = CyveviaPrefs.GetInt("retrovisorDir", 0) == 1;
            usarEspelhoMeio = CyveviaPrefs.GetInt("retrovisorMeio", 0) == 1;

            // The higher-quality setting sets far clip planes of 150 for the left mirror and 100
            // for the right, and AtualizaEspelhosMobile applies them just after.
            if (MEPCONTROL.espelhosMaisQualidade)
            {
                distRenderEspelhoDir = 100f;
                distRenderEspelhoEsq = 150f;
            }

            AtualizaEspelhosMobile();

            // Object variables are prepared only when this script handles the animations itself.
            if (!terceirizarAnimacoes)
                AtualizaVariaveisDosObjetos();
            temAnjoDaGuarda = CyveviaPrefs.GetInt("travaDasPortas", 1) == 1;
            // With head movement set to 0, the hinge, configurable joint and rigidbody on the
            // camera's parent are destroyed, each removal in its own try.
            if (CyveviaPrefs.GetInt("cabecaMove", 1) == 0)
            {
                try
                {
                    Destroy(posicaoCamF1.parent.gameObject.GetComponent<HingeJoint>());
                }
                catch
                {
                }
                try
                {
                    Destroy(posicaoCamF1.parent.gameObject.GetComponent<ConfigurableJoint>());
                }
                catch
                {
                }
                try
                {
                    Destroy(posicaoCamF1.parent.gameObject.GetComponent<Rigidbody>());
                }
                catch
                {
                }
            }

            // A new empty object is inserted between posicaoCamF1 and its parent, at the parent's
            // origin with no rotation; SetParent keeps the camera's world pose, so the camera does
            // not move.
            goContainerCamF1 = new GameObject("containerCamF1");
            containerCamF1 = goContainerCamF1.transform;
            containerCamF1.SetParent(posicaoCamF1.parent);
            containerCamF1.localPosition = Vector3.zero;
            containerCamF1.localRotation = Quaternion.identity;
            posicaoCamF1.SetParent(containerCamF1);

            //Aqui é feito o spawn do ref probe
            if (MEPCONTROL.usarReflexos)
            {
                // A reflection probe prefab is attached to the bus only when reflections are on
                // and screen-space reflections are off.
                if (!MEPCONTROL.usarReflexosSSR)
                {
                    refProbe = Instantiate(Resources.Load("refProbeReflexosBus") as GameObject);
                    refProbe.transform.SetParent(this.transform);
                    refProbe.transform.localPosition = Vector3.zero;
                    refProbe.transform.localRotation = Quaternion.identity;
                }
            }

            cameraAtual = Camera.main;
            // Distance and counters are keyed by the bus name from the bus preference, default
            // pbc, so each bus keeps its own totals while CatracadosGeral is shared by all buses;
            // the session count always starts at 0.
            strNomeDoBusAtual = CyveviaPrefs.GetString("bus", "pbc");
            distPercorridaTotal = CyveviaPrefs.GetFloat("DPT_" + strNomeDoBusAtual, 0f);
            qtdeCatracadosSessao = 0;
            qtdeCatracadosEsteBusTotal = CyveviaPrefs.GetInt("Catracados_" + strNomeDoBusAtual, 0);
            qtdeCatracadosGeral = CyveviaPrefs.GetInt("CatracadosGeral", 0);
        }

        private void OnDestroy()
        {
            // SalvaCatracados only sets the values, and SalvaPecasAnimadasAoSair ends with
            // SaveNow, so calling it second places the counter writes before that SaveNow call.
            SalvaCatracados();
            SalvaPecasAnimadasAoSair();
        }

        /// <summary>
        /// Writes the distance and counters under the same keys Awake reads them from; this method
        /// does not call SaveNow itself.
        /// </summary>
        public void SalvaCatracados()
        {
            CyveviaPrefs.SetFloat("DPT_" + strNomeDoBusAtual, distPercorridaTotal);
            CyveviaPrefs.SetInt("Catracados_" + strNomeDoBusAtual, qtdeCatracadosEsteBusTotal);
            CyveviaPrefs.SetInt("CatracadosGeral", qtdeCatracadosGeral);
        }
    }
}
