/*
 * Exercises the player's bus through the test host. Bus sets the automatic-gearbox pref, loads a
 * scene and returns its CYVEVIAControlesBus. Each test then feeds buttons, axes, keys, mouse
 * commands or direct handler calls, steps frames, and asserts on the bus's fields, the emission
 * colour, shader or enabled state of model parts, and saved prefs. Some tests skip Load and build
 * roots by hand: one extends the bus root's Setup with extra parts, and LegacyBus assembles a root
 * for the older script. Load("menu") and Relaunch are used to check what a bus writes to prefs and
 * reads back.
 */
using Cyvevia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The player's bus: a bus scene started on its own, keys pressed, cockpit calls.</summary>
    public class BusTests : GameTest
    {
        /// <summary>
        /// These mobile-control inputs are static, so they outlive each test instance; zeroing them
        /// keeps a value left by another test from steering or braking this bus.
        /// </summary>
        public BusTests()
        {
            CyveviaMobileControls.inputVolante = 0f;
            CyveviaMobileControls.inputFreio = 0f;
        }

        /// <summary>Loads the bus scene "pbc": EVP unless vpp (the "new automatic" option).</summary>
        CYVEVIAControlesBus Bus(bool vpp = false, string cena = "pbc")
        {
            // Written before Load because the loaded bus's controller type follows it: the VPP
            // test expects VPPRO after Bus(vpp: true).
            CyveviaPrefs.SetInt("usarVPPAutomatico", vpp ? 1 : 0);
            Load(cena);
            return Find<CYVEVIAControlesBus>();
        }

        /// <summary>Presses and releases an Input button; the bus acts on the release frame.</summary>
        void Press(string button)
        {
            Host.SetButton(button, true);
            Host.Frame();
            Host.SetButton(button, false);
            Host.Frame();
        }

        static MeshRenderer Peca(string nome) => GameObject.Find("meshCompleto/model/" + nome).GetComponent<MeshRenderer>();

        /// <summary>
        /// Tests read a lamp's state from its emission colour: white for lit, black for off.
        /// </summary>
        static Color Luz(string nome) => Peca(nome).material.GetColor("_EmissionColor");

        [Fact]
        public void ThrottleBrakeAndSteeringDriveTheBusAndTheHornSounds()
        {
            var bus = Bus();
            Assert.True(bus.motorLigado);
            // An EVP bus starts with the engine running and NDR at 1; a VPP bus starts with NDR at
            // 0 instead (see VppBusStartsInNeutralCranksTheEngineAndDrivesInDrive).
            Assert.Equal(1, bus.NDR);

            Host.SetButton("Throttle", true);
            Host.SetAxis("Joy Steering Wheel", 0.25f);
            // A hundred frames of full throttle are expected to bring the bus to between 10 and 30
            // km/h and more than 2 units travelled; the speed is kept in v so the braking check
            // can compare against it.
            Host.Frames(100);
            Assert.Equal(1f, bus.busAcelerador);
            Assert.Equal(0.25f, bus.busSteer);
            float v = bus.speedkmh;
            Assert.InRange(v, 10f, 30f);
            Assert.True(bus.distPercorrida > 2f);

            Host.SetButton("Throttle", false);
            Host.SetButton("Brake", true);
            Host.Frames(10);
            Assert.Equal(1f, bus.busFreio);
            Assert.True(bus.speedkmh < v);

            // The horn plays only while its button is held and stops on the frame the button is
            // released.
            Host.SetButton("Horn", true);
            Host.Frame();
            Assert.True(bus.ASsomBuzina.isPlaying);
            Host.SetButton("Horn", false);
            Host.Frame();
            Assert.False(bus.ASsomBuzina.isPlaying);
        }

        [Fact]
        public void ElectricsOffKillEngineLightsWipersAndAirAndTheKeyTurnsThemOn()
        {
            var bus = Bus();
            // The low beam is switched through a Run command, while the next two handlers are
            // called directly; the asserts after the electrics press cover all three.
            Run("call pbc/CYVEVIAControlesBus.ClicouFarolBaixo");
            bus.ClicouLuzInterna1();
            bus.ClicouLimpadores();
            Assert.Equal(Color.white, Luz("lights_int_elec_on"));
            Assert.True(Peca("AKEYXON2").enabled);

            // On a running bus, the electrics press turns off power, engine, low beam, wipers and
            // lamps. The key part also swaps from AKEYXON2 to AKEYXOFF.
            Press("Turn on Electric");
            Assert.False(bus.onibusLigado);
            Assert.False(bus.motorLigado);
            Assert.False(bus.farolBaixoAceso);
            Assert.False(bus.limpadoresAtivados);
            Assert.False(bus.objLuzEletricaLigada.activeSelf);
            Assert.False(bus.objluzFarolBaixo.activeSelf || bus.objLuzInternaUnicaMobile.activeSelf);
            Assert.Equal(Color.black, Luz("lights_int_elec_on"));
            Assert.Equal(Color.black, Luz("lights_ext_low_beam"));
            Assert.True(Peca("AKEYXOFF").enabled);
            Assert.False(Peca("AKEYXON2").enabled);

            Run("call pbc/CYVEVIAControlesBus.ClicouChaveAKEY");
            Assert.True(bus.onibusLigado && bus.motorLigado);
            Assert.True(bus.objLuzEletricaLigada.activeSelf);
        }

        [Fact]
        public void GearSelectorIsIgnoredWhileOffAndTheHandbrakeLampLightsOnlyWithPower()
        {
            var bus = Bus();
            // Throttle in reverse is expected to carry the bus below z = -0.5 within 50 frames.
            Press("Automatic Reverse");
            Assert.Equal(2, bus.NDR);
            Host.SetButton("Throttle", true);
            Host.Frames(50);
            Assert.True(bus.transform.position.z < -0.5f);
            Host.SetButton("Throttle", false);
            Press("Automatic Neutral");
            Assert.Equal(0, bus.NDR);

            Press("Turn on Electric");
            // With the power off, Drive is ignored and NDR stays at 0.
            Press("Automatic Drive");
            Assert.Equal(0, bus.NDR);
            // The handbrake still engages without power, but its lamp stays black; the AHBKXON
            // part shows it set all the same.
            Press("Handbrake");
            Assert.True(bus.freioDeMaoAtivado);
            Assert.Equal(Color.black, Luz("cp_lights_handbrake"));
            Assert.True(Peca("AHBKXON").enabled);

            Press("Turn on Electric");
            Assert.Equal(Color.white, Luz("cp_lights_handbrake"));
            Press("Handbrake");
            Assert.False(bus.freioDeMaoAtivado);
            Assert.Equal(Color.black, Luz("cp_lights_handbrake"));
        }

        [Fact]
        public void VppBusStartsInNeutralCranksTheEngineAndDrivesInDrive()
        {
            var bus = Bus(vpp: true);
            Assert.Equal(CYVEVIAControlesBus.tipoControleCarro.VPPRO, bus.scriptCarroTipo);
            // After 60 frames the VPP bus has power but sits in neutral; the engine is only
            // expected running, with the handbrake on, 200 frames later.
            Host.Frames(60);
            Assert.True(bus.onibusLigado);
            Assert.Equal(0, bus.NDR);
            Host.Frames(200);
            Assert.True(bus.motorLigado);
            Assert.True(bus.freioDeMaoAtivado);
            Assert.True(Peca("AKEYXON2").enabled);

            Press("Handbrake");
            Press("Automatic Drive");
            Host.SetButton("Throttle", true);
            Host.Frames(100);
            Assert.Equal(1, bus.NDR);
            Assert.InRange(bus.speedkmh, 10f, 30f);
            // With the handbrake released and Drive engaged, 100 throttle frames are expected to
            // reach 10 to 30 km/h at more than 700 rpm.
            Assert.True(bus.busRPM > 700f);

            // The electrics off stop the engine through the key; the key with electrics on and the
            // engine off turns the electrics off again.
            Press("Turn on Electric");
            // The engine is checked two frames after the press, not at once.
            Host.Frames(2);
            Assert.False(bus.motorLigado);
            // With the engine stopped, Reverse is ignored and NDR keeps the 1 of the last drive.
            Press("Automatic Reverse");
            Assert.Equal(1, bus.NDR);
            // ClicouLigaDesligaOnibus brings the power back without starting the engine, which
            // sets up the key case in the comment above.
            bus.ClicouLigaDesligaOnibus();
            Assert.True(bus.onibusLigado);
            bus.ClicouChaveAKEY();
            Assert.False(bus.onibusLigado);
        }

        [Fact]
        public void LightsSignalsHazardsBrakeAndReverse()
        {
            var bus = Bus();
            Press("Low Beam");
            Assert.True(bus.objluzFarolBaixo.activeSelf);
            Assert.Equal(Color.white, Luz("lights_ext_low_beam"));
            Press("Internal Lights 1");
            Assert.True(bus.luzInterna1Ativada);
            Assert.True(bus.objluzInterna1.activeSelf);

            Press("Right Blinker");
            Assert.True(bus.setaDireitaAtivada);
            Assert.True(bus.trgSetaDireita.activeSelf);
            // Steering right for 30 frames and then back left for 30 cancels the right blinker, as
            // completing a turn would.
            Host.SetAxis("Joy Steering Wheel", 0.5f);
            Host.Frames(30);
            Host.SetAxis("Joy Steering Wheel", -0.5f);
            Host.Frames(30);
            Assert.False(bus.setaDireitaAtivada);

            Press("Emergency Lights");
            Assert.True(bus.piscaAlertaAtivado);
            // Over 60 frames the hazard light object must be seen both active and inactive at
            // least once, which shows that it blinks rather than just staying on.
            bool aceso = false, apagado = false;
            for (int i = 0; i < 60; i++)
            {
                Host.Frame();
                aceso |= bus.objLuzPiscaAlerta.activeSelf;
                apagado |= !bus.objLuzPiscaAlerta.activeSelf;
            }
            Assert.True(aceso && apagado);

            Host.SetButton("Brake", true);
            Host.Frames(30);
            Assert.True(bus.objluzFreio.activeSelf);
            Host.SetButton("Brake", false);
            // The brake is released before Reverse, so the checks after it rest on the reverse
            // light and the reversing sound alone.
            Press("Automatic Reverse");
            Host.Frames(30);
            Assert.True(bus.objluzRe.activeSelf);
            Assert.True(bus.ASsomDeRe.isPlaying);
        }

        [Fact]
        public void TheTrailerInteriorLightAndThePanelStopRequestLampAreFoundBesideTheMultiplexButton()
        {
            // A model with the trailer's (T1) interior light 1, the panel stop-request lamp and the multiplex's clear-stop-request button.
            CyveviaPrefs.SetInt("usarVPPAutomatico", 0);
            // Builds the pbc roots directly instead of calling Load. The last root is the bus, and
            // its Setup is wrapped to add MeshRenderers for three parts of the trailer, panel and
            // multiplex.
            var raizes = Player.BusScene.Roots("pbc");
            var monta = raizes[raizes.Length - 1].Setup;
            raizes[raizes.Length - 1].Setup = go =>
            {
                // The original Setup is captured in monta before the root's Setup is replaced;
                // calling raizes[...].Setup inside the lambda would call the lambda itself without
                // end.
                monta(go);
                foreach (string p in new[] { "meshCompletoT1/model/lights_int_internal1T1", "meshCompleto/model/cp_lights_stop_request", "meshCompleto/model/MUCSR" })
                    Player.BusScene.Filho(go, p).AddComponent<MeshRenderer>();
            };
            var bus = Player.Scenes.Build(raizes)[raizes.Length - 1].GetComponent<CYVEVIAControlesBus>();
            // Build runs no frame (see LegacyBus), so one frame is stepped before any input is
            // pressed.
            Host.Frame();
            Press("Internal Lights 1");
            Assert.Equal(Color.white, GameObject.Find("meshCompletoT1/model/lights_int_internal1T1").GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));
            // LigaParadaSolicitada is expected to light the panel lamp at once, with no frame in
            // between.
            bus.LigaParadaSolicitada(true);
            Assert.Equal(Color.white, Luz("cp_lights_stop_request"));
        }

        [Fact]
        public void WipersStepTheirFramesAndTheGlassShowsRainUnlessWiped()
        {
            // Rain is set before the bus loads, so the rain parts ZTWN1 and ZTWC1 are shown from
            // the start.
            MEPCONTROL.TahChovendo = true;
            var bus = Bus();
            Assert.True(Peca("ZTWN1").enabled);
            Assert.True(Peca("ZTWC1").enabled);
            Press("Wipers");
            Assert.True(bus.limpadoresAtivados);
            Host.Frames(20);
            Assert.False(Peca("ZTWC1").enabled);
            // Either wiper frame passes, since 20 frames may stop the wipers on either step; what
            // counts is that ZTWC1 is hidden while they run.
            Assert.True(Peca("AWIPX2").enabled || Peca("AWIPX3").enabled);

            // With the static shift flag held, the Wipers press switches on the fast wipers.
            MEPCONTROL.apertandoShift = true;
            Press("Wipers");
            Assert.True(bus.limpadoresRapidosLigados);
            Press("Turn on Electric");
            // After the electrics are turned off, a fast-wipers click is expected to leave them
            // off.
            bus.ClicouLimpadoresRapidos();
            Assert.False(bus.limpadoresRapidosLigados);
        }

        [Fact]
        public void WindowsHatchAndVisorToggleAndAreKeptPerBus()
        {
            var bus = Bus();
            Assert.False(bus.janelasAWBKabertas);
            Press("Open Windows");
            Press("Open Driver Window");
            Press("Open Emergency Exit");
            Press("Parasol");
            Assert.True(bus.janelasAWBKabertas && bus.janelasAWFRabertas && bus.tampaoAEM1aberto && bus.parasolAtivadoASU);
            Assert.True(MEPCONTROL.janelaMotoristaJogadorAberta);
            Assert.True(Peca("AWBKXON1").enabled);
            Assert.False(Peca("AWBKXOFF1").enabled);
            Assert.True(Peca("AEM1XON1").enabled);

            Load("menu");
            // The fallback 9 shows whether a key was written: leaving for the menu must store
            // these pbc_ keys as 0, and after Relaunch the reloaded bus must have both window sets
            // and the visor open.
            Assert.Equal(0, CyveviaPrefs.GetInt("pbc_AWBKopen", 9));
            Assert.Equal(0, CyveviaPrefs.GetInt("pbc_AWDopen", 9));
            Relaunch();
            bus = Bus();
            Assert.True(bus.janelasAWBKabertas && bus.janelasAWDabertas && bus.parasolAtivadoASU);
        }

        [Fact]
        public void AirConditioningTargetFanAndTheCabinTemperature()
        {
            MEPCONTROL.temperaturaExterna = 30f;
            var bus = Bus();
            // With the outside at 30, the cabin starts at 33.
            Assert.Equal(33f, bus.temperaturaInterna);
            // The number keys act on the air conditioning only while its button is held: 1
            // switches it on, the fifteen taps of 5 are expected to leave the target at 15, and 6
            // raises it by one to 16. After 9, the fan level is 1.
            Host.SetButton("Air Conditioning", true);
            Tap(KeyCode.Alpha1);
            Assert.True(bus.arCondicionadoLigado);
            for (int i = 0; i < 15; i++)
            {
                Tap(KeyCode.Alpha5);
            }
            Assert.Equal(15, bus.temperaturaAlvo);
            Tap(KeyCode.Alpha6);
            Assert.Equal(16, bus.temperaturaAlvo);
            Tap(KeyCode.Alpha9);
            Host.SetButton("Air Conditioning", false);
            Assert.Equal(1, bus.arCondicionadoNivelVentilador);
            Host.Frame();
            Assert.True(bus.ASsomArCondicionado1.isPlaying);

            float t = bus.temperaturaInterna;
            Host.Frames(500);
            // Over 500 frames, the cabin is expected to fall by 10 × 0.01 = 0.1, to two decimals;
            // from 33 that gives 32.9.
            Assert.Equal(t - 10f * 0.01f, bus.temperaturaInterna, 2);

            bus.temperaturaInterna = 60f;
            Host.Frame();
            // One frame is expected to bring a cabin set to 60 down to 45.
            Assert.Equal(45f, bus.temperaturaInterna, 2);

            // Turning the electrics off switches the air off, sets the fan to 0 and stops its
            // sound.
            Press("Turn on Electric");
            Assert.False(bus.arCondicionadoLigado);
            Assert.Equal(0, bus.arCondicionadoNivelVentilador);
            Assert.False(bus.ASsomArCondicionado1.isPlaying);
        }

        [Fact]
        public void ClickingACockpitButtonRunsItAndAClickOnNothingChangesNothing()
        {
            var bus = Bus();
            // The cockpit part colliders are expected to be convex.
            Assert.True(GameObject.Find("meshCompleto/model/AWBKXON1").GetComponent<MeshCollider>().convex);
            MEPCONTROL.apertandoAlt = true;
            // Each target gets a mouse command, then one frame with the left button down and one
            // with it up. The handbrake part sets the handbrake, AR1XOFF opens the first right
            // door, and the screen point 100 100 hits nothing.
            foreach (string onde in new[] { "meshCompleto/model/AHBKXOFF", "meshCompleto/model/AR1XOFF", "100 100" })
            {
                Run("mouse " + onde);
                Host.SetMouseButton(0, true);
                Host.Frame();
                Host.SetMouseButton(0, false);
                Host.Frame();
            }
            Assert.True(bus.freioDeMaoAtivado);
            Assert.True(bus.GetComponent<CYVEVIACtrlPortasPeds>().PortasDireitas[0].tahAberta);
            // An exception raised during a frame shows up as a Log line starting with "Exception";
            // none is allowed for the click on nothing.
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void DashboardNeedlesWheelSmokeAndTurnstileFollowTheBus()
        {
            // The interior-camera flag is set before the bus loads.
            MEPCONTROL.ehCameraInterna = true;
            var bus = Bus();
            Host.SetButton("Throttle", true);
            Host.SetAxis("Joy Steering Wheel", 0.1f);
            Host.Frames(100);
            // A steering axis of 0.1 is expected to turn the wheel model to 72 degrees about z.
            Assert.Equal(72f, Peca("anim_steering_wheel").transform.localEulerAngles.z, 1);
            // Each needle's angle is its value's share of full scale times 249 degrees: 60 km/h of
            // 120 gives 0.5 × 249 = 124.5, and 1600 rpm of 3200 gives the same.
            Assert.Equal(bus.speedkmh / 120f * 249f, bus.PNSPDtransformPonteiroVelocidade.localEulerAngles.z, 1);
            Assert.Equal(bus.busRPM / 3200f * 249f, bus.PNRPMtransformPonteiroRPM.localEulerAngles.z, 1);
            Assert.True(bus.fumacaEscapamento.isPlaying);
            // Under throttle the exhaust smoke plays at an emission rate of 90.
            Assert.Equal(90f, bus.fumacaEscapamento.emissionRate);

            bus.TocaCatraca();
            Host.Frames(10);
            // Ten frames after TocaCatraca the turnstile ATU1 is away from its default angle.
            Assert.NotEqual(bus.defaultRotacaoCatracaATU1, Peca("ATU1").transform.localEulerAngles);
            Host.Frames(60);
            // After 60 more frames its x reading is expected to sit exactly 360 degrees above the
            // stored default x.
            Assert.Equal(bus.defaultRotacaoCatracaATU1.x, Peca("ATU1").transform.localEulerAngles.x - 360f, 1);
        }

        [Fact]
        public void SeatPoseAndFovAreSavedPerBusResetAndLoaded()
        {
            var bus = Bus();
            // Two forward steps give posZ 0.1, so each step is 0.05; one down step gives y =
            // -0.05, and the FOV adjust adds 5 to the default interior FOV.
            bus.SetBancoFrenteTras(1);
            bus.SetBancoFrenteTras(1);
            bus.SetBancoCimaBaixo(-1);
            bus.SetBancoAjusteFOV(5);
            bus.SalvaBancoPosicoes();
            Assert.Equal(0.1f, CyveviaPrefs.GetFloat("pbc_posZ", 0f), 3);
            Assert.Equal(MEPCONTROL.defaultFOVinterior + 5, CyveviaPrefs.GetFloat("pbc_fovInt", 0f));

            // After Relaunch the reloaded bus must restore the seat offsets and the FOV from the
            // pbc_ prefs.
            Relaunch();
            bus = Bus();
            Assert.Equal(0.1f, bus.containerCamF1.localPosition.z, 3);
            Assert.Equal(-0.05f, bus.containerCamF1.localPosition.y, 3);
            Assert.Equal(MEPCONTROL.defaultFOVinterior + 5, MEPCONTROL.tempFOVinterior);

            // Reset puts the camera container back at zero and writes posZ 0 and the default FOV
            // back to prefs.
            bus.ResetBancoPosicoes();
            Assert.Equal(Vector3.zero, bus.containerCamF1.localPosition);
            Assert.Equal(0f, CyveviaPrefs.GetFloat("pbc_posZ", 9f));
            Assert.Equal(MEPCONTROL.defaultFOVinterior, CyveviaPrefs.GetFloat("pbc_fovInt", 0f));
        }

        [Fact]
        public void DrivingRecordCountsSlowFastHarshBrakingHitsAndFines()
        {
            // The passenger-voice root is added before the bus loads, so the bus finds it
            // (temScriptVoz).
            Player.Scenes.AddRoot("vozesPassageiros", typeof(VozesPassageiros));
            var bus = Bus();
            Assert.True(bus.temScriptVoz);
            // Half throttle through the axis is expected to leave the bus not counted as slow
            // after 700 frames, but counted as slow after 150 more, at 5 to 20 km/h.
            Host.SetAxis("Joy Throttle", 0.5f);
            Host.Frames(700);
            Assert.False(bus.tahDevagar);
            Host.Frames(150);
            Assert.InRange(bus.speedkmh, 5f, 20f);
            Assert.True(bus.tahDevagar);

            // Lowering the complaint threshold to 10 km/h makes 20 frames of full throttle count
            // as too fast.
            bus.maxSpeedToComplain = 10f;
            Host.SetButton("Throttle", true);
            Host.Frames(20);
            Assert.True(bus.tahMuitoRapido);
            Host.SetButton("Throttle", false);
            Host.SetButton("Brake", true);
            // Ten frames of braking are too short to count as harsh braking; the next test holds
            // the brake for 80.
            Host.Frames(10);
            Assert.False(bus.tahFreiandoBruscamente);
            Host.SetButton("Brake", false);

            // A collider tagged AIBus counts as a hit on a car and an untagged one as a generic
            // hit; the fine for 85 against 60 adds one speeding fine.
            var carro = new GameObject("carro") { tag = "AIBus" }.AddComponent<BoxCollider>();
            bus.SendMessage("OnCollisionEnter", new Collision { collider = carro });
            bus.SendMessage("OnCollisionEnter", new Collision { collider = new GameObject("poste").AddComponent<BoxCollider>() });
            bus.AplicaMultaVelocidadeAlta(60, 85);
            Assert.Equal(1, bus.reclamacaoBatidaCarros);
            Assert.Equal(1, bus.reclamacaoBatidaGenerica);
            Assert.Equal(1, bus.reclamacaoMultasVelocidade);
        }

        [Fact]
        public void HarshBrakingNeedsFullBrakeAbove20KmhForASecondAndAHalf()
        {
            Player.Scenes.AddRoot("vozesPassageiros", typeof(VozesPassageiros));
            var bus = Bus();
            Host.SetButton("Throttle", true);
            Host.Frames(250);
            Host.SetButton("Throttle", false);
            // 250 frames of full throttle must pass 30 km/h before the braking starts.
            Assert.True(bus.speedkmh > 30f);
            // Hold the bus at speed: only the brake input counts, so the speed is set each frame.
            Host.SetButton("Brake", true);
            for (int i = 0; i < 80; i++)
            {
                // A speed of 10 reads as 36 km/h (10 × 3.6, as the legacy test shows), above the
                // 20 km/h that harsh braking needs.
                bus.GetComponent<EVP.VehicleController>().speed = 10f;
                Host.Frame();
            }
            Assert.True(bus.tahFreiandoBruscamente);
        }

        [Fact]
        public void TripStatisticsAreKeptPerBusAndInTotal()
        {
            // The pre-set totals, 100 distance and 7 riders, show that the values add to what was
            // stored rather than replacing it.
            CyveviaPrefs.SetFloat("DPT_pbc", 100f);
            CyveviaPrefs.SetInt("CatracadosGeral", 7);
            var bus = Bus();
            Host.SetButton("Throttle", true);
            Host.Frames(100);
            bus.AddUmPassageiroNaContagem();
            float andou = bus.distPercorrida;
            Load("menu");
            // Leaving for the menu adds the trip to the stored values: the distance becomes 100
            // plus what this trip covered, the per-bus count 1 and the overall count 7 + 1 = 8.
            Assert.Equal(100f + andou, CyveviaPrefs.GetFloat("DPT_pbc", 0f), 2);
            Assert.Equal(1, CyveviaPrefs.GetInt("Catracados_pbc", 0));
            Assert.Equal(8, CyveviaPrefs.GetInt("CatracadosGeral", 0));
        }

        [Fact]
        public void MirrorsFollowPrefsAndTheReversingScreenShowsInReverse()
        {
            // Only the left mirror is switched on in prefs, so the bus is expected to use the left
            // mirror and not the right.
            CyveviaPrefs.SetInt("retrovisorEsq", 1);
            var bus = Bus();
            Assert.True(bus.usarEspelhoEsq && !bus.usarEspelhoDir);
            Assert.True(bus.temCameraRe);
            Host.Frame();
            // One frame with the outside camera leaves the left mirror camera inactive.
            Assert.False(bus.camEspEsq.activeSelf);
            // A bus without a middle mirror camera runs its frames on with the outside camera.
            bus.camEspMeio = null;
            Host.Frame();
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));

            // With the interior camera, Reverse switches on the reversing camera and its screen
            // within 30 frames, and Drive switches the camera off again.
            MEPCONTROL.ehCameraInterna = true;
            Press("Automatic Reverse");
            Host.Frames(30);
            Assert.True(bus.camEspRe.activeSelf);
            Assert.True(bus.rendererTelaCameraRe.enabled);
            Press("Automatic Drive");
            Host.Frames(30);
            Assert.False(bus.camEspRe.activeSelf);
        }

        [Fact]
        public void CabSoundsFollowTheStateAndTheSoundOptions()
        {
            // With the passenger-chatter option off, no chatter clip is set and nothing plays,
            // even with 10 passengers.
            CyveviaPrefs.SetInt("somPassEntreSi", 0);
            var bus = Bus();
            bus.qtdePassageirosNoBusao = 10;
            Host.Frame();
            Assert.Null(bus.somPassageirosConversando);
            Assert.False(bus.ASsomPassageirosConversando.isPlaying);

            CyveviaPrefs.SetInt("somPassEntreSi", 1);
            // The bus is loaded again so it reads the option now switched on; chatter plays with
            // 10 passengers and stops at 6.
            bus = Bus();
            bus.qtdePassageirosNoBusao = 10;
            Host.Frame();
            Assert.True(bus.ASsomPassageirosConversando.isPlaying);
            bus.qtdePassageirosNoBusao = 6;
            Host.Frame();
            Assert.False(bus.ASsomPassageirosConversando.isPlaying);
        }

        [Fact]
        public void EvpForcePerGearAndTheEngineFan()
        {
            var bus = Bus();
            var controle = bus.GetComponent<EVP.VehicleController>();
            var forca = bus.GetComponent<CyveviaEVP5AlteraForcaBusao>();
            var ventoinha = bus.GetComponent<CYVEVIALigaVentoinhaMotor>();
            Assert.False(ventoinha.ventoinha.enabled);
            // The fan delay is lowered to 2 so the fan can switch on within the 150 throttle
            // frames.
            ventoinha.tempoPraLigarAVentoinha = 2f;
            Host.SetButton("Throttle", true);
            Host.Frames(150);
            Assert.Equal(2, bus.GetComponent<EVP.VehicleAudioCyvevia>().m_gear);
            // In gear 2 the per-gear table is read at index 1: the top speed is 27.8 / 2 = 13.9
            // and the drive force is 2000 × 2 = 4000.
            Assert.Equal(forca.maxSpeedForwards[1], controle.maxSpeedForward);
            Assert.Equal(27.8f / 2f, controle.maxSpeedForward, 2);
            Assert.Equal(2000f * 2f, controle.maxDriveForce, 2);
            Assert.True(ventoinha.ventoinha.enabled);

            Host.SetButton("Throttle", false);
            Host.SetButton("Brake", true);
            Host.Frames(300);
            // After 300 frames of braking, the top speed is back at the full 27.8 and the fan is
            // off.
            Assert.Equal(27.8f, controle.maxSpeedForward, 2);
            Assert.False(ventoinha.ventoinha.enabled);
        }

        [Fact]
        public void VppBusInvertsItsWheelsAndTheManualVariantUsesTheManualGearbox()
        {
            // The pbcmanual scene gives a manual gearbox and inverted rotation on every wheel
            // collider.
            var bus = Bus(vpp: true, cena: "pbcmanual");
            Assert.True(bus.ehCambioManual);
            Assert.Equal(VehiclePhysics.Gearbox.Type.Manual, bus.scriptDirigivelVP.gearbox.type);
            Assert.All(bus.GetComponent<CyveviaVPPInvertWheelRotation>().wheelColliders, w => Assert.True(w.invertedRotation));

            bus = Bus(vpp: true);
            Assert.Equal(VehiclePhysics.Gearbox.Type.Automatic, bus.scriptDirigivelVP.gearbox.type);
            var ajuste = bus.GetComponent<CyveviaAlteraVPPManualPraAutomatico>();
            // The automatic pbc bus is expected to shift up at 3200 × 0.85 = 2720 rpm and down at
            // the RPM its adjuster component gives.
            Assert.Equal(3200f * 0.85f, bus.scriptDirigivelVP.gearbox.automaticGearUpRevs, 1);
            Assert.Equal(ajuste.gearDownRPM, bus.scriptDirigivelVP.gearbox.automaticGearDownRevs);
        }

        [Fact]
        public void TheChosenFolderSkinPaintsTheBodywork()
        {
            System.IO.Directory.CreateDirectory(Data + "/skins/pbc");
            // A 4 × 2 PNG is written into the bus's skin folder, and the prefs choose it over the
            // built-in skin; a bodywork texture 4 wide shows the file was loaded.
            System.IO.File.WriteAllBytes(Data + "/skins/pbc/azul.png", new Texture2D(4, 2).EncodeToPNG());
            CyveviaPrefs.SetInt("usarSkinEmbutida", 0);
            CyveviaPrefs.SetString("skinDaPasta", "azul.png");
            Bus();
            Assert.Equal(4, Peca("lataria").material.mainTexture.width);
        }

        /// <summary>The older bus script on an EVP bus with the model parts BusScene gives the normal one; no frame run yet.</summary>
        static CYVEVIAControlesBusLegacyShader LegacyBus()
        {
            // Components are named by string, and Setup builds meshCompleto/model under the root
            // with one MeshRenderer child per BusScene part, so Peca's "meshCompleto/model/" paths
            // find them.
            var raiz = new Player.Scenes.Root("leg", "Rigidbody", "EVP.VehicleController", "EVP.VehicleAudioCyvevia",
                "EVP.VehicleStandardInputCyvevia", "CYVEVIAControlesBusLegacyShader")
            {
                Setup = go =>
                {
                    var modelo = new GameObject("model").transform;
                    // Parenting with false keeps each new object's local values, so the whole
                    // model sits at the root's origin.
                    modelo.SetParent(new GameObject("meshCompleto").transform, false);
                    modelo.parent.SetParent(go.transform, false);
                    foreach (string p in Player.BusScene.Pecas) new GameObject(p, typeof(MeshRenderer)).transform.SetParent(modelo, false);
                },
            };
            return Player.Scenes.Build(new[] { raiz })[0].GetComponent<CYVEVIAControlesBusLegacyShader>();
        }

        [Fact]
        public void LegacyShaderBusSwapsLampShadersWithPowerAndCyclesTheAirOnlyWhileOn()
        {
            var bus = LegacyBus();
            // After 100 frames with the power off, the air-conditioning click is ignored and its
            // state stays 0.
            Host.Frames(100);
            bus.ClicouArCondicionado();
            Assert.False(bus.onibusLigado);
            Assert.Equal(0, bus.estadoArCondicionado);

            bus.ClicouLigaDesligaOnibus();
            bus.ClicouFarolBaixo();
            bus.ClicouLuzInterna1();
            bus.ClicouArCondicionado();
            Host.Frames(50);
            Assert.True(bus.onibusLigado && bus.motorLigado && bus.farolBaixoAceso);
            // The legacy script shows a lit lamp by using the Self-Illumin/Diffuse shader rather
            // than an emission colour, and switches back to Diffuse when the power goes off.
            Assert.Equal("Self-Illumin/Diffuse", Peca("lights_int_elec_on").material.shader.name);
            Assert.Equal("Self-Illumin/Diffuse", Peca("lights_ext_low_beam").material.shader.name);
            Assert.True(bus.ehPraTocarArCondicionado1 && bus.estadoArCondicionado == 1);
            // A second air-conditioning click moves the cycle on from the first sound to the
            // second.
            bus.ClicouArCondicionado();
            Assert.True(bus.ehPraTocarArCondicionado2 && !bus.ehPraTocarArCondicionado1);

            bus.ClicouLigaDesligaOnibus();
            Host.Frames(50);
            Assert.False(bus.onibusLigado || bus.motorLigado || bus.farolBaixoAceso);
            Assert.Equal("Diffuse", Peca("lights_int_elec_on").material.shader.name);
            Assert.Equal("Diffuse", Peca("lights_ext_low_beam").material.shader.name);
            Assert.False(bus.objluzFarolBaixo.activeSelf || bus.objLuzInternaUnicaMobile.activeSelf);
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));

            bus.GetComponent<EVP.VehicleController>().speed = 10f;   // the bus's own body moves, not a made one
            Host.Frame();
            // 10 m/s is 36 km/h, so the reading from the bus's own body must fall between 30 and
            // 36.
            Assert.InRange(bus.speedkmh, 30f, 36f);
        }

        [Fact]
        public void LegacyShaderBusSoundsTheDoorsItHasClipsForAndSkipsAMissingValidator()
        {
            var bus = LegacyBus();
            bus.somPorta2Abre = bus.somPorta2Fecha = null;   // door 3 clips, none for door 2
            bus.somValidador = null;                          // and no validator or turnstile clip
            // This test has no asserts: it passes as long as the door, validator and turnstile
            // sounds do not throw with those clips missing.
            Host.Frames(5);
            bus.TocaSomPorta3Abrindo();
            bus.TocaSomPorta3Fechando();
            bus.TocaValidador();
            bus.TocaCatraca();
        }

        [Fact]
        public void LegacyShaderBusGivesTheTrailerBackItsSpeedAfterAFreeze()
        {
            var bus = LegacyBus();
            Host.Frame();
            // The trailer body is attached after the first frame, and both bodies move at 10 along
            // z before the freeze.
            bus.corpoRigidoT1 = new GameObject("T1").AddComponent<Rigidbody>();
            bus.corpoRigido.velocity = bus.corpoRigidoT1.velocity = new Vector3(0f, 0f, 10f);
            bus.SetRigidBodiesAsKinematic(true);
            bus.corpoRigido.velocity = bus.corpoRigidoT1.velocity = Vector3.zero;   // a frozen body stands
            bus.SetRigidBodiesAsKinematic(false);
            // Unfreezing is expected to give both bodies back the 10 they had before the freeze,
            // even though they were set to zero while frozen.
            Assert.Equal(10f, bus.corpoRigido.velocity.z);
            Assert.Equal(10f, bus.corpoRigidoT1.velocity.z);
        }

        [Fact]
        public void LegacyShaderBusRecentresAndReloadsTheSeatViewAtItsTurnedAngle()
        {
            var bus = LegacyBus();
            Host.Frame();
            // Sixty horizontal turns give the 30 degrees noted below, so each turn is 0.5 degrees.
            for (int i = 0; i < 60; i++) bus.SetBancoGiroHoriozntal(1);
            Quaternion virada = bus.posicaoCamF1.localRotation;   // 30 degrees
            bus.CentralizaPosicaoRotacaoCameraMotorista();
            // Centring the driver camera is expected to keep the turned angle, within 0.1 degrees.
            Assert.InRange(Quaternion.Angle(virada, bus.posicaoCamF1.localRotation), 0f, 0.1f);
            bus.SalvaBancoPosicoes();
            bus.scriptMobileControls = new GameObject("painel").AddComponent<CyveviaMobileControls>();   // the map's control panel
            bus.posicaoCamF1.localRotation = Quaternion.identity;
            // With the camera reset to identity, loading the saved positions must bring back the
            // 30-degree turn.
            bus.LoadBancoPosicoes();
            Assert.InRange(Quaternion.Angle(virada, bus.posicaoCamF1.localRotation), 0f, 0.1f);
        }
    }
}
