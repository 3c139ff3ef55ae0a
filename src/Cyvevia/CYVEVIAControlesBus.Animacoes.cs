/*
 * Keeps the bus controller's cockpit visuals in step with its state flags. Most elements are
 * arrays of renderers grouped by state, such as XON/XOFF pairs, gear positions or gauge frames,
 * and each method sets their `enabled` so the group for the current state shows. Click handlers
 * flip a flag and then call the matching refresh. FazAnimacoes refreshes gauges, wipers, rain
 * glass, windows, buttons and the turnstile on every call. OnEnable and OnDisable register the
 * controller with FPSDisplayNovo and start or stop a half-second AtualizaEstadoVelocidade loop.
 * Nearly every block sits in an empty catch, so a missing renderer silently ends that block early.
 */
using UnityEngine;

namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {
        /// <summary>
        /// Shows the XON renderers while janelasAWFRabertas is true and the XOFF renderers while it
        /// is false. A renderer whose object name contains "ZTWN" is forced off whenever
        /// MEPCONTROL.TahChovendo is false. Example: windows open in dry weather gives every XON
        /// renderer on except the ZTWN ones. If an element throws, the catch ends the refresh and
        /// later elements keep their old state.
        /// </summary>
        void MostraOcultaJanelasAWFR()
        {
            try
            {
                if (animarJanelasAWFR)
                {
                    for (int a = 0; a <= janelasAWFRXON.Length - 1; a++)
                    {
                        bool acao = janelasAWFRabertas;
                        // "ZTWN" is the same tag that vidroChuvaSmpMolhadaZTWN carries, so these
                        // pieces only appear while it is raining, whichever window state is
                        // chosen.
                        if (MEPCONTROL.TahChovendo == false && janelasAWFRXON[a].gameObject.name.Contains("ZTWN"))
                        {
                            acao = false;
                        }
                        janelasAWFRXON[a].enabled = acao;
                    }
                    // This is the inverse group: it is enabled when the windows are closed, with
                    // the same dry-weather exception.
                    for (int b = 0; b <= janelasAWFRXOFF.Length - 1; b++)
                    {
                        bool acao = !janelasAWFRabertas;
                        if (MEPCONTROL.TahChovendo == false && janelasAWFRXOFF[b].gameObject.name.Contains("ZTWN"))
                        {
                            acao = false;
                        }
                        janelasAWFRXOFF[b].enabled = acao;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The flag flips even when animarJanelasAWFR is false; in that case only the visuals stay
        /// unchanged. FazAnimacoes also calls the refresh every frame when temVidrosChuva is set.
        /// </summary>
        public void ClicouAbrirJanelasAWFR()
        {
            janelasAWFRabertas = !janelasAWFRabertas;
            MostraOcultaJanelasAWFR();
        }
        /// <summary>
        /// Same XON/XOFF and ZTWN logic as the AWFR windows, applied to the AWD set.
        /// </summary>
        void MostraOcultaJanelasAWD()
        {
            try
            {
                if (animarJanelasAWD)
                {
                    // Publishes the window state to MEPCONTROL, but only when animarJanelasAWD is
                    // true. With animation off, MEPCONTROL keeps whatever value it had before.
                    MEPCONTROL.janelaMotoristaJogadorAberta = janelasAWDabertas;
                    for (int a = 0; a < janelasAWDXON.Length; a++)
                    {
                        bool acao = janelasAWDabertas;
                        if (MEPCONTROL.TahChovendo == false && janelasAWDXON[a].gameObject.name.Contains("ZTWN"))
                        {
                            acao = false;
                        }
                        janelasAWDXON[a].enabled = acao;
                    }
                    for (int b = 0; b < janelasAWDXOFF.Length; b++)
                    {
                        bool acao = !janelasAWDabertas;
                        if (MEPCONTROL.TahChovendo == false && janelasAWDXOFF[b].gameObject.name.Contains("ZTWN"))
                        {
                            acao = false;
                        }
                        janelasAWDXOFF[b].enabled = acao;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Toggles the AWD window flag and refreshes at once, so the window shows its new state
        /// without waiting for FazAnimacoes.
        /// </summary>
        public void ClicouAbrirJanelasAWD()
        {
            janelasAWDabertas = !janelasAWDabertas;
            MostraOcultaJanelasAWD();
        }
        /// <summary>
        /// Calls ClicouLigaDesligaOnibus when the bus is off, or when the bus is on but the engine
        /// is not running. When motorLigado is true the key click does nothing.
        /// </summary>
        public void ClicouChaveAKEY()
        {
            if (onibusLigado == false)
            {
                ClicouLigaDesligaOnibus();
            }
            else
            {
                if (motorLigado == false)
                {
                    ClicouLigaDesligaOnibus();
                }
            }
        }
        /// <summary>
        /// Unlike the window clicks, the flip happens inside the animar check. When
        /// animarTampaoAEM1 is false, tampaoAEM1aberto is not changed at all. If the first loop
        /// throws, the flag has already flipped, but the XOFF group was not updated.
        /// </summary>
        public void ClicouAbrirTampoesAEM1()
        {
            try
            {
                if (animarTampaoAEM1)
                {
                    tampaoAEM1aberto = !tampaoAEM1aberto;
                    for (int b = 0; b <= tampoesAEM1XON.Length - 1; b++)
                    {
                        tampoesAEM1XON[b].enabled = tampaoAEM1aberto;
                    }
                    for (int a = 0; a <= tampoesAEM1XOFF.Length - 1; a++)
                    {
                        tampoesAEM1XOFF[a].enabled = !tampaoAEM1aberto;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same pattern as the AEM1 covers: parasolAtivadoASU only flips while animarParasolASU is
        /// set, and then XON follows the flag and XOFF its inverse.
        /// </summary>
        public void ClicouAbrirParasolASU()
        {
            try
            {
                if (animarParasolASU)
                {
                    parasolAtivadoASU = !parasolAtivadoASU;
                    for (int b = 0; b <= parasolASUXON.Length - 1; b++)
                    {
                        parasolASUXON[b].enabled = parasolAtivadoASU;
                    }
                    for (int a = 0; a <= parasolASUXOFF.Length - 1; a++)
                    {
                        parasolASUXOFF[a].enabled = !parasolAtivadoASU;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Three groups: XOFF shows when neither indicator is on, XONL follows the left flag and
        /// XONR follows the right. If both flags are true, XONL and XONR both show and XOFF is
        /// hidden.
        /// </summary>
        public void AtualizaSetaAnimada()
        {
            try
            {
                if (animarChaveDeSetaABLK)
                {
                    for (int a = 0; a <= chaveSetaABLKXOFF.Length - 1; a++)
                    {
                        chaveSetaABLKXOFF[a].enabled = (!setaDireitaAtivada && !setaEsquerdaAtivada);
                    }
                    for (int c = 0; c <= chaveSetaABLKXONL.Length - 1; c++)
                    {
                        chaveSetaABLKXONL[c].enabled = setaEsquerdaAtivada;
                    }
                    for (int b = 0; b <= chaveSetaABLKXONR.Length - 1; b++)
                    {
                        chaveSetaABLKXONR[b].enabled = setaDireitaAtivada;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// First hides all three key positions, then enables exactly one by priority. Engine
        /// running gives ON2, bus on with the engine off gives ON1, and otherwise OFF shows.
        /// Example: onibusLigado true and motorLigado false shows only chaveAKEYON1.
        /// </summary>
        public void AtualizaChaveIgnicao()
        {
            try
            {
                if (animarChaveIgnicaoAKEY)
                {
                    for (int a = 0; a <= chaveAKEYOFF.Length - 1; a++)
                    {
                        chaveAKEYOFF[a].enabled = false;
                    }
                    for (int b = 0; b <= chaveAKEYON1.Length - 1; b++)
                    {
                        chaveAKEYON1[b].enabled = false;
                    }
                    for (int c = 0; c <= chaveAKEYON2.Length - 1; c++)
                    {
                        chaveAKEYON2[c].enabled = false;
                    }
                    // motorLigado is checked before onibusLigado, so ON2 wins whenever the engine
                    // runs, whatever onibusLigado holds.
                    if (motorLigado)
                    {
                        for (int c = 0; c <= chaveAKEYON2.Length - 1; c++)
                        {
                            chaveAKEYON2[c].enabled = true;
                        }
                    }
                    else
                    {
                        if (onibusLigado)
                        {
                            for (int b = 0; b <= chaveAKEYON1.Length - 1; b++)
                            {
                                chaveAKEYON1[b].enabled = true;
                            }
                        }
                        else
                        {
                            for (int a = 0; a <= chaveAKEYOFF.Length - 1; a++)
                            {
                                chaveAKEYOFF[a].enabled = true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only acts on manual-gearbox buses, hiding every automatic lever renderer. Each renderer
        /// has its own try, so a missing one does not stop the rest from being hidden. When
        /// ehCambioManual is false, nothing is changed here.
        /// </summary>
        public void AtualizaCambioAutomatico()
        {
            if (ehCambioManual)
            {
                try
                {
                    cambioAAUBASE.enabled = false;
                }
                catch
                {
                }
                try
                {
                    cambioAAUDXON.enabled = false;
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
                    cambioAAUNXOFF.enabled = false;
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
                    cambioAAURXOFF.enabled = false;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Maps busMarchaManual to one lever group: 1 to 6 are the forward gears, -1 is reverse
        /// (AGBR) and 0 is neutral (AGBN). Any other value leaves every group hidden. Example:
        /// busMarchaManual 3 enables only the cambioAGB3 renderers.
        /// </summary>
        public void AtualizaCambioManual()
        {
            try
            {
                if (animarCambioManual)
                {
                    if (ehCambioManual)
                    {
                        for (int t = 0; t <= cambioAGB1.Length - 1; t++)
                        {
                            cambioAGB1[t].enabled = busMarchaManual == 1;
                        }
                        for (int a = 0; a <= cambioAGB2.Length - 1; a++)
                        {
                            cambioAGB2[a].enabled = busMarchaManual == 2;
                        }
                        for (int b = 0; b <= cambioAGB3.Length - 1; b++)
                        {
                            cambioAGB3[b].enabled = busMarchaManual == 3;
                        }
                        for (int c = 0; c <= cambioAGB4.Length - 1; c++)
                        {
                            cambioAGB4[c].enabled = busMarchaManual == 4;
                        }
                        for (int d = 0; d <= cambioAGB5.Length - 1; d++)
                        {
                            cambioAGB5[d].enabled = busMarchaManual == 5;
                        }
                        for (int e = 0; e <= cambioAGB6.Length - 1; e++)
                        {
                            cambioAGB6[e].enabled = busMarchaManual == 6;
                        }
                        for (int f = 0; f <= cambioAGBR.Length - 1; f++)
                        {
                            cambioAGBR[f].enabled = busMarchaManual == -1;
                        }
                        for (int g = 0; g <= cambioAGBN.Length - 1; g++)
                        {
                            cambioAGBN[g].enabled = busMarchaManual == 0;
                        }
                    }
                    else
                    {
                        for (int t = 0; t <= cambioAGB1.Length - 1; t++)
                        {
                            cambioAGB1[t].enabled = false;
                        }
                        for (int a = 0; a <= cambioAGB2.Length - 1; a++)
                        {
                            cambioAGB2[a].enabled = false;
                        }
                        for (int b = 0; b <= cambioAGB3.Length - 1; b++)
                        {
                            cambioAGB3[b].enabled = false;
                        }
                        for (int c = 0; c <= cambioAGB4.Length - 1; c++)
                        {
                            cambioAGB4[c].enabled = false;
                        }
                        for (int d = 0; d <= cambioAGB5.Length - 1; d++)
                        {
                            cambioAGB5[d].enabled = false;
                        }
                        for (int e = 0; e <= cambioAGB6.Length - 1; e++)
                        {
                            cambioAGB6[e].enabled = false;
                        }
                        for (int f = 0; f <= cambioAGBR.Length - 1; f++)
                        {
                            cambioAGBR[f].enabled = false;
                        }
                        for (int g = 0; g <= cambioAGBN.Length - 1; g++)
                        {
                            cambioAGBN[g].enabled = false;
                        }
                        // Clearing the flag makes later calls skip the whole method, so the hide
                        // runs a single time.
                        animarCambioManual = false;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stops the spin branch in FazAnimacoes. The catraca is then reset to
        /// defaultRotacaoCatracaATU1 on the next pass, but only while jaResetouCatracaATU1 is still
        /// false.
        /// </summary>
        void ParaCatracaATU1()
        {
            podeAnimarCatracaATU1 = false;
        }
        /// <summary>
        /// Makes this controller the one FPSDisplayNovo reads, and starts AtualizaEstadoVelocidade
        /// at once, repeating every 0.5 s of game time.
        /// </summary>
        void OnEnable()
        {
            FPSDisplayNovo.ctrlBus = this;
            FPSDisplayNovo.temCtrlBus = true;
            InvokeRepeating("AtualizaEstadoVelocidade", 0f, 0.5f);
        }
        /// <summary>
        /// Undoes OnEnable. CancelInvoke with the method name stops only that repeating call.
        /// </summary>
        void OnDisable()
        {
            FPSDisplayNovo.temCtrlBus = false;
            FPSDisplayNovo.ctrlBus = null;
            CancelInvoke("AtualizaEstadoVelocidade");
        }
        public void FazAnimacoes()
        {
            try
            {
                // The speed needle is a set of frames, one per km/h. All frames are hidden, then
                // one is shown.
                if (animarVelocidadeNovoPPSD)
                {
                    for (int t = 0; t <= ponteirosVelocidadePPSD.Length - 1; t++)
                    {
                        ponteirosVelocidadePPSD[t].enabled = false;
                    }
                    // Anything below 0.999 km/h, negative speeds included, shows frame 0. At 125
                    // or more, frame 125 shows, so the array needs at least 126 entries. Example:
                    // 47.6 km/h rounds to frame 48.
                    if (speedkmh <= 0.999)
                    {
                        ponteirosVelocidadePPSD[0].enabled = true;
                    }
                    else
                    {
                        if (speedkmh >= 125)
                        {
                            ponteirosVelocidadePPSD[125].enabled = true;
                        }
                        else
                        {
                            ponteirosVelocidadePPSD[Mathf.RoundToInt(speedkmh)].enabled = true;
                        }
                    }
                }
                if (animarRPMNovoPPRPM)
                {
                    for (int t = 0; t <= ponteirosRPMPPRPM.Length - 1; t++)
                    {
                        ponteirosRPMPPRPM[t].enabled = false;
                    }
                    // One frame per 100 RPM, clamped to frames 0 to 36, so the array needs 37
                    // entries. Example: 1840 RPM gives 18.4, which rounds to frame 18. A result of
                    // 1 or less shows frame 0.
                    int indicePonteiroRPM = Mathf.RoundToInt(busRPM / 100f);
                    if (indicePonteiroRPM <= 1)
                    {
                        ponteirosRPMPPRPM[0].enabled = true;
                    }
                    else
                    {
                        if (indicePonteiroRPM >= 36)
                        {
                            ponteirosRPMPPRPM[36].enabled = true;
                        }
                        else
                        {
                            ponteirosRPMPPRPM[indicePonteiroRPM].enabled = true;
                        }
                    }
                }
                // Continuous needle, inside its own try so a failure here does not skip the rest
                // of FazAnimacoes.
                try
                {
                    if (usarPNSPD)
                    {
                        // Speed as a fraction of speedkmhMax, turned into an angle. Lerp clamps
                        // the fraction to 0..1, so speeds above the maximum hold the needle at
                        // PNSPDmaxAnguloPonteiro. Example: 60 of 120 km/h with a 270° maximum
                        // gives 135°.
                        float speedPercentage = speedkmh / speedkmhMax;
                        float speedCalculado = Mathf.Lerp(0, PNSPDmaxAnguloPonteiro, speedPercentage);
                        // Mod buses rotate the needle around local Y starting from zero. Other
                        // buses keep the X and Y of PNSPDstartEulerAngles and put the angle on Z.
                        if (ehMod)
                        {
                            PNSPDtransformPonteiroVelocidade.localRotation = Quaternion.Euler(0, speedCalculado, 0);
                        }
                        else
                        {
                            PNSPDtransformPonteiroVelocidade.localEulerAngles = new Vector3(PNSPDstartEulerAngles.x, PNSPDstartEulerAngles.y, speedCalculado);
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (usarPNRPM)
                    {
                        // Same as the speed needle: rpmPercentage is clamped by Lerp, with the
                        // mod/non-mod axis split as above.
                        float rpmPercentage = busRPM / PNRPMmaxRPM;
                        float rpmCalculado = Mathf.Lerp(0, PNRPMmaxAnguloPonteiro, rpmPercentage);
                        if (ehMod)
                        {
                            PNRPMtransformPonteiroRPM.localRotation = Quaternion.Euler(0, rpmCalculado, 0);
                        }
                        else
                        {
                            PNRPMtransformPonteiroRPM.localEulerAngles = new Vector3(PNRPMstartEulerAngles.x, PNRPMstartEulerAngles.y, rpmCalculado);
                        }
                    }
                }
                catch
                {
                }
                // contadorLimpador goes back and forth between 0 and qtdeLimpadoresAnimados at
                // qtdeLimpadoresAnimados units per second, or twice that on fast. A one-way sweep
                // therefore takes one second, or half a second on fast. Example: 10 frames at
                // Time.deltaTime 0.02 adds 0.2 per call, or 0.4 on fast.
                if (animarLimpadoresNovoAWIP)
                {
                    if (limpadoresAtivados)
                    {
                        if (limpadorVai)
                        {
                            if (limpadoresRapidosLigados)
                            {
                                contadorLimpador += Time.deltaTime * qtdeLimpadoresAnimados * 2;
                            }
                            else
                            {
                                contadorLimpador += Time.deltaTime * qtdeLimpadoresAnimados;
                            }
                        }
                        else
                        {
                            if (limpadoresRapidosLigados)
                            {
                                contadorLimpador -= Time.deltaTime * qtdeLimpadoresAnimados * 2;
                            }
                            else
                            {
                                contadorLimpador -= Time.deltaTime * qtdeLimpadoresAnimados;
                            }
                        }
                        // At either end the counter is clamped and the direction reverses. With
                        // wipers off, the counter simply freezes and the current frame keeps
                        // showing.
                        if (contadorLimpador >= qtdeLimpadoresAnimados)
                        {
                            contadorLimpador = qtdeLimpadoresAnimados;
                            limpadorVai = false;
                        }
                        else
                        {
                            if (contadorLimpador <= 0)
                            {
                                contadorLimpador = 0;
                                limpadorVai = true;
                            }
                        }
                    }
                    // The shown frame is the rounded counter. At qtde-1 or above the last frame
                    // shows, so limpadoresAWIP needs at least qtdeLimpadoresAnimados entries.
                    contadorLimpadorInt = Mathf.RoundToInt(contadorLimpador);
                    for (int t = 0; t <= qtdeLimpadoresAnimados - 1; t++)
                    {
                        limpadoresAWIP[t].enabled = false;
                    }
                    if (contadorLimpador <= 0)
                    {
                        limpadoresAWIP[0].enabled = true;
                    }
                    else
                    {
                        if (contadorLimpador >= (qtdeLimpadoresAnimados - 1))
                        {
                            limpadoresAWIP[qtdeLimpadoresAnimados - 1].enabled = true;
                        }
                        else
                        {
                            limpadoresAWIP[contadorLimpadorInt].enabled = true;
                        }
                    }
                }
                // The wet ZTWN glass shows only while it rains. The ZTWC glass shows only while it
                // rains and limpadoresAtivados is false. The windows are refreshed every call
                // here, so they pick up a change in rain without a click.
                if (temVidrosChuva)
                {
                    for (int a = 0; a < vidroChuvaSmpMolhadaZTWN.Length; a++)
                    {
                        if (MEPCONTROL.TahChovendo)
                        {
                            vidroChuvaSmpMolhadaZTWN[a].enabled = true;
                        }
                        else
                        {
                            vidroChuvaSmpMolhadaZTWN[a].enabled = false;
                        }
                    }
                    for (int a = 0; a < vidroChuvaLimpoZTWC.Length; a++)
                    {
                        if (MEPCONTROL.TahChovendo)
                        {
                            if (limpadoresAtivados)
                            {
                                vidroChuvaLimpoZTWC[a].enabled = false;
                            }
                            else
                            {
                                vidroChuvaLimpoZTWC[a].enabled = true;
                            }
                        }
                        else
                        {
                            vidroChuvaLimpoZTWC[a].enabled = false;
                        }
                    }
                    MostraOcultaJanelasAWD();
                    MostraOcultaJanelasAWBK();
                    MostraOcultaJanelasAWFR();
                }
            }
            catch
            {
            }
            // Each On/Off pair mirrors one flag, with Off as its inverse. All pairs share one try,
            // so a missing renderer in an early pair skips every later pair for that call.
            try
            {
                if (animarFreioDeMaoAHBK)
                {
                    freioAHBKOn.enabled = freioDeMaoAtivado;
                    freioAHBKOff.enabled = !freioDeMaoAtivado;
                }
                if (animarBtLuzABL1)
                {
                    btABL1On.enabled = luzInterna1Ativada;
                    btABL1Off.enabled = !luzInterna1Ativada;
                }
                if (animarBtLuzABL2)
                {
                    btABL2On.enabled = luzInterna2Ativada;
                    btABL2Off.enabled = !luzInterna2Ativada;
                }
                if (animarBtLuzABL3)
                {
                    btABL3On.enabled = luzInterna3Ativada;
                    btABL3Off.enabled = !luzInterna3Ativada;
                }
                if (animarBtFarolBaixoABLB)
                {
                    btABLBOn.enabled = farolBaixoAceso;
                    btABLBOff.enabled = !farolBaixoAceso;
                }
                if (animarBtFarolAltoABHB)
                {
                    btABHBOn.enabled = farolAltoAceso;
                    btABHBOff.enabled = !farolAltoAceso;
                }
                if (animarbtL1)
                {
                    btPortaAL1On.enabled = L1open;
                    btPortaAL1Off.enabled = !L1open;
                }
                if (animarbtL2)
                {
                    btPortaAL2On.enabled = L2open;
                    btPortaAL2Off.enabled = !L2open;
                }
                if (animarbtL3)
                {
                    btPortaAL3On.enabled = L3open;
                    btPortaAL3Off.enabled = !L3open;
                }
                if (animarbtL4)
                {
                    btPortaAL4On.enabled = L4open;
                    btPortaAL4Off.enabled = !L4open;
                }
                if (animarbtR1)
                {
                    btPortaAR1On.enabled = R1open;
                    btPortaAR1Off.enabled = !R1open;
                }
                if (animarbtR2)
                {
                    btPortaAR2On.enabled = R2open;
                    btPortaAR2Off.enabled = !R2open;
                }
                if (animarbtR3)
                {
                    btPortaAR3On.enabled = R3open;
                    btPortaAR3Off.enabled = !R3open;
                }
                if (animarbtR4)
                {
                    btPortaAR4On.enabled = R4open;
                    btPortaAR4Off.enabled = !R4open;
                }
                if (animarbtAWB1)
                {
                    btLimpadorAWB1On.enabled = limpadoresAtivados;
                    btLimpadorAWB1Off.enabled = !limpadoresAtivados;
                }
                if (animarbtAWBF1)
                {
                    btLimpadorAWBF1On.enabled = limpadoresRapidosLigados;
                    btLimpadorAWBF1Off.enabled = !limpadoresRapidosLigados;
                }
            }
            catch
            {
            }
            // While podeAnimarCatracaATU1 is set, each turnstile part turns by
            // sentidoRotacaoCatracaATU1 times forcaRodarCatracaATU1 degrees per second. Once it is
            // cleared, the parts snap back to defaultRotacaoCatracaATU1 one time.
            if (animarCatracaATU1)
            {
                try
                {
                    if (podeAnimarCatracaATU1 == true)
                    {
                        for (int t = 0; t <= catracaATU1.Length - 1; t++)
                        {
                            catracaATU1[t].Rotate(sentidoRotacaoCatracaATU1 * Time.deltaTime * forcaRodarCatracaATU1, Space.Self);
                        }
                    }
                    else
                    {
                        if (jaResetouCatracaATU1 == false)
                        {
                            for (int t = 0; t <= catracaATU1.Length - 1; t++)
                            {
                                catracaATU1[t].localEulerAngles = defaultRotacaoCatracaATU1;
                            }
                            // Marks the reset done, so the rotation is not rewritten every frame
                            // while the turnstile is stopped.
                            jaResetouCatracaATU1 = true;
                        }
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Records the bus's current world position in ultimaPosicao.
        /// </summary>
        public void AcertaUltimaPosicao()
        {
            ultimaPosicao = transform.position;
        }
        public void SetRigidBodiesAsKinematic(bool isKinematic)
        {
        }
    }
}
