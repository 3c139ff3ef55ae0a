/*
 * Checks the game's camera, scenery, streaming, skin, utility and clustering scripts inside a
 * scene host that the GameTest base drives frame by frame with keys, buttons and axes. Each fact
 * builds its own objects, advances frames, and asserts on transforms, on state read back through
 * Run "get" strings, and on log lines. Cena wires a component before it wakes, and CameraNoOnibus
 * assembles the map camera, panel and bus. Many scripts read statics on MEPCONTROL,
 * CyveviaMobileControls and Joystick, which the facts set directly instead of through their
 * controllers. The frame counts fit 0.02 s a frame: 3000 frames for the 60 s sound gap, and 25
 * frames for half of a one-second animation.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Battlehub.UIControls;
using Battlehub.Utils;
using Clu;
using Cyvevia;
using Player;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The player's cameras, the other cameras, the GPS line, scenery, loading helpers and tools.</summary>
    public class CameraToolsTests : GameTest
    {
        // The mod cache's dictionaries are filled in place: a new game would start them empty.
        public CameraToolsTests()
        {
            // xUnit builds a new instance for every fact, so this runs before each one.
            DicCacheMods.ClearCache();
        }

        /// <summary>A scene object: made inactive, the script filled and given its Inspector values, then activated.</summary>
        static T Cena<T>(string nome, Action<T> inspector = null, Transform pai = null) where T : Component
        {
            // The object is inactive before AddComponent, so Unity holds back the script's Awake
            // and OnEnable until the SetActive(true) below. By then Fill and the inspector
            // callback have already set its fields. The litter fact depends on this, because its
            // objects must be hidden before the script picks one.
            var go = new GameObject(nome);
            go.SetActive(false);
            // With a null parent, the object stays at the scene root, and worldPositionStays false
            // keeps its local zero pose.
            go.transform.SetParent(pai, false);
            T c = go.AddComponent<T>();
            Filler.Fill(c);
            inspector?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>
        /// The GPS, litter, clustering and power-line facts call this on objects without such
        /// children. They then use what it returns, and later Find it by name, so it hands back a
        /// child for the path whether or not one existed.
        /// </summary>
        static Transform Filho(Transform pai, string caminho) => Player.BusScene.Filho(pai.gameObject, caminho).transform;

        /// <summary>The map's camera, control panel and the player's bus, wired as CarregaBusNoInicio does.
        /// MEPCONTROL is left out: the tests set its Shift/Ctrl/Alt statics as its Update would.</summary>
        static MouseOrbitCSHARP CameraNoOnibus(out CYVEVIAControlesBus bus)
        {
            // The panel is built first so that its scriptMouseOrbit can be pointed at the orbit
            // once the camera exists. ClicouFreeCameraLivre and the "Buttons Cam" button reach the
            // camera through that link.
            var painel = Scenes.AddRoot("CyveviaMobileControls", typeof(CyveviaMobileControls)).GetComponent<CyveviaMobileControls>();
            bus = Scenes.AddRoot("pbc", typeof(CYVEVIAControlesBus)).GetComponent<CYVEVIAControlesBus>();
            bus.enabled = false; // parked: only its camera places and wheel are used here
            // The MainCamera tag lets Camera.main find this camera, which the FOV check in the
            // driver-camera fact depends on.
            GameObject cam = Scenes.AddRoot("Main Camera", typeof(Camera), typeof(MouseOrbitCSHARP));
            cam.tag = "MainCamera";
            var orbit = cam.GetComponent<MouseOrbitCSHARP>();
            orbit.Target = bus.transform;
            // The camera places are child paths inside the bus prefab. F1 sits at the driver's
            // head, F2 behind, and the two meshes swap between the inside and outside views.
            orbit.PosicaoCamF1 = Filho(bus.transform, "CamPos/CabecaMotorista/containerCamF1/Motorista");
            orbit.PosicaoCamF2 = Filho(bus.transform, "CamPos/Tras");
            orbit.objBusaoCamF1 = Filho(bus.transform, "meshF1").gameObject;
            orbit.objBusaoCamCompleto = Filho(bus.transform, "meshCompleto").gameObject;
            orbit.scriptCyveviaControlesBus = bus;
            painel.scriptMouseOrbit = orbit;
            // Every caller therefore starts in the orbit view and switches away from it.
            orbit.CameraF3();
            return orbit;
        }

        [Fact]
        public void DriverSaloonOrbitAndPanelCamerasFollowTheBus()
        {
            MouseOrbitCSHARP orbit = CameraNoOnibus(out CYVEVIAControlesBus bus);
            // The driver view reparents the camera under the head place, shows the cabin mesh,
            // hides the full mesh and applies the interior field of view.
            orbit.CameraF1();
            Assert.Same(orbit.PosicaoCamF1, orbit.transform.parent);
            Assert.True(MEPCONTROL.ehCameraInterna && orbit.objBusaoCamF1.activeSelf && !orbit.objBusaoCamCompleto.activeSelf);
            Assert.Equal(MEPCONTROL.tempFOVinterior, Camera.main.fieldOfView);

            // girarCameraComVolante: the driver's head turns toward the wheel (up to 55 degrees), and back.
            MEPCONTROL.girarCamComOVolante = true;
            // With full right lock held for 50 frames, the head yaw lands between 30 and 55
            // degrees. Once the option is off, the yaw returns to under 1 degree.
            CyveviaMobileControls.inputVolante = 1f;
            Host.Frames(50);
            Assert.InRange(orbit.PosicaoCamF1.localEulerAngles.y, 30f, 55f);
            MEPCONTROL.girarCamComOVolante = false;
            Host.Frames(50);
            Assert.InRange(orbit.PosicaoCamF1.localEulerAngles.y, 0f, 1f);
            // The tilt up stays.
            orbit.RotacionaPraCima();
            Host.Frame();
            Assert.Equal(5f, orbit.PosicaoCamF1.localEulerAngles.x, 2);

            orbit.CameraF2();
            Assert.Same(orbit.PosicaoCamF2, orbit.transform.parent);
            Assert.True(!MEPCONTROL.ehCameraInterna && orbit.objBusaoCamCompleto.activeSelf);

            // The orbit: 10 m from the bus, turned by the on-screen stick, looking at the bus.
            orbit.CameraF3();
            // One frame of stick to the right swings the camera to positive x. The camera keeps a
            // flat 10 m from the bus, and its forward z mirrors the offset's z, so it faces back
            // toward the bus.
            Joystick.InputDirection = new Vector3(1f, 0f, 0f);
            Host.Frame();
            Vector3 d = orbit.transform.position - bus.transform.position;
            Assert.Equal(10f, new Vector2(d.x, d.z).magnitude, 3);
            Assert.True(d.x > 0.4f);
            Assert.Equal(-d.normalized.z, orbit.transform.forward.z, 2);

            // Ctrl + 2 and the "Buttons Cam" button: the panel cameras; one the bus lacks falls to the driver's.
            bus.posicaoCamBotoesPainel = new[] { Filho(bus.transform, "botoes0"), Filho(bus.transform, "botoes1") };
            // Ctrl + 2 selects the panel camera at index 1 of the two places. A press and release
            // of the button then moves it to index 0, the next one after wrapping past the end.
            MEPCONTROL.apertandoCtrl = true;
            Tap(KeyCode.Alpha2);
            Assert.Equal(MouseOrbitCSHARP.ZipoCamera.camBotoesPainel, MouseOrbitCSHARP.CYVEVIA_SelCamera);
            Assert.Same(bus.posicaoCamBotoesPainel[1], orbit.transform.parent);
            Host.SetButton(CyveviaInputConstants.strButtonsCamera, true);
            Host.Frame();
            Host.SetButton(CyveviaInputConstants.strButtonsCamera, false);
            Host.Frame();
            Assert.Same(bus.posicaoCamBotoesPainel[0], orbit.transform.parent);
            // With no panel places left, asking for index 0 falls back to the driver's camera.
            bus.posicaoCamBotoesPainel = new Transform[0];
            orbit.CameraBotoesPainel(0);
            Assert.Equal(MouseOrbitCSHARP.ZipoCamera.camInterna, MouseOrbitCSHARP.CYVEVIA_SelCamera);
        }

        [Fact]
        public void FreeCameraFliesWithWasdShiftAndCtrlAndAltClickSetsTheBusLevelOnTheGround()
        {
            MouseOrbitCSHARP orbit = CameraNoOnibus(out CYVEVIAControlesBus bus);
            // The free camera detaches from any parent and flies in world space.
            Find<CyveviaMobileControls>().ClicouFreeCameraLivre();
            Assert.Equal(MouseOrbitCSHARP.ZipoCamera.camExternaLivre, MouseOrbitCSHARP.CYVEVIA_SelCamera);
            Assert.Null(orbit.transform.parent);

            // Holding W for 10 frames moves the camera 2 m along z, which is 0.2 m a frame. Shift
            // must beat ten times that over the next 10 frames, and Ctrl must stay under a tenth
            // of it.
            float z0 = orbit.transform.position.z;
            Host.SetKey(KeyCode.W, true);
            Host.Frames(10);
            float normal = orbit.transform.position.z - z0;
            Assert.Equal(2f, normal, 3);
            MEPCONTROL.apertandoShift = true;
            Host.Frames(10);
            float rapido = orbit.transform.position.z - z0 - normal;
            MEPCONTROL.apertandoShift = false;
            // This frame runs at normal speed between the Shift and Ctrl measurements, so it
            // counts in neither.
            Host.Frame();
            MEPCONTROL.apertandoCtrl = true;
            float antes = orbit.transform.position.z;
            Host.Frames(10);
            Assert.True(rapido > 10 * normal && orbit.transform.position.z - antes < normal / 10);
            MEPCONTROL.apertandoCtrl = false;
            Host.SetKey(KeyCode.W, false);

            // Alt + click sets the bus level, 3 m over the ground under the screen centre, facing where the camera looks.
            new GameObject("chao").AddComponent<BoxCollider>().size = new Vector3(1000f, 0f, 1000f);
            // From 20 m up, with yaw 90 and pitch 45, the centre ray descends one metre for each
            // metre travelled toward +x. It meets the ground at x = 20, so the bus should land at
            // (20, 3, 0), turned 90 degrees to face along +x.
            orbit.transform.position = new Vector3(0f, 20f, 0f);
            Run("set Main Camera/MouseOrbitCSHARP.yawFreeCam 90");
            Run("set Main Camera/MouseOrbitCSHARP.pitchFreeCam 45");
            Host.Frame();
            MEPCONTROL.apertandoAlt = true;
            Host.SetMouseButton(0, true);
            Host.Frame();
            Assert.True(Vector3.Distance(new Vector3(20f, 3f, 0f), bus.transform.position) < 0.01f, bus.transform.position.ToString());
            Assert.True(Quaternion.Angle(Quaternion.Euler(0f, 90f, 0f), bus.transform.rotation) < 0.1f, bus.transform.eulerAngles.ToString());

            // This toggle hangs the free camera under the bus, so it then moves with the bus.
            orbit.ClicouAlternaParentDaCamLivre();
            Assert.Same(bus.transform, orbit.transform.parent);
        }

        [Fact]
        public void OtherCamerasFlyLookFollowAndLeanWithTheSteering()
        {
            // All three inputs are set before the cameras exist, so every camera sees them from
            // its first frame.
            Host.SetKey(KeyCode.W, true);
            Host.SetAxis("Mouse X", 1f);
            Joystick.InputDirection = new Vector3(1f, 0f, 0f);
            var demo = Scenes.AddRoot("CamDemo", typeof(Camera), typeof(MouseOrbitCSDemo));
            // With characterBody null, the mouse look turns only its own transform. After 20
            // frames of Mouse X at 1, its yaw ends between 90 and 130 degrees.
            var olhar = Cena<SimpleSmoothMouseLook>("Olhar", s => s.characterBody = null);
            var onibus = Scenes.AddRoot("onibus", typeof(EVP.VehicleStandardInputCyvevia));
            // The followed vehicle sits 50 m ahead, and the follower must end 3 to 20 m behind it,
            // facing +z.
            onibus.transform.position = new Vector3(0f, 0f, 50f);
            var segue = Cena<SmoothFollow2>("Segue", s => s.target = onibus.transform);
            var inclina = Cena<BusgirarCameraQdVira>("Inclina", s => s.scriptInput = onibus.GetComponent<EVP.VehicleStandardInputCyvevia>());
            Host.Frames(20);

            // MouseOrbitCSDemo moves once a frame; the stick turns it.
            Assert.InRange(demo.transform.position.magnitude, 3.5f, 4f);
            // The stick turns the demo orbit 40 degrees in 20 frames, while its distance from the
            // origin stays between 3.5 and 4.
            Assert.Equal(40f, demo.transform.eulerAngles.y, 2);
            Assert.InRange(olhar.transform.eulerAngles.y, 90f, 130f);
            Assert.InRange(segue.transform.position.z, 30f, 47f);
            Assert.True(segue.transform.forward.z > 0.9f);

            // BusgirarCameraQdVira leans toward 30 degrees while the wheel is turned, and back when centred.
            Assert.Equal(0f, inclina.transform.eulerAngles.z);
            // After 100 frames of right turn, the roll sits between 20 and 30 degrees. After
            // release, it is still above 3 degrees 70 frames later, then falls below half of that
            // within 50 more.
            Host.SetButton(CyveviaInputConstants.strKeyRightTurn, true);
            Host.Frames(100);
            Assert.InRange(inclina.transform.eulerAngles.z, 20f, 30f);
            Host.SetButton(CyveviaInputConstants.strKeyRightTurn, false);
            Host.Frames(70);
            float roll = inclina.transform.eulerAngles.z;
            Host.Frames(50);
            Assert.True(roll > 3f && inclina.transform.eulerAngles.z < roll / 2);
        }

        [Fact]
        public void GpsLineRunsThroughTheChildrenAndRefreshesEveryThreeSeconds()
        {
            var rota = new GameObject("GPS");
            for (int i = 0; i < 3; i++)
            {
                Filho(rota.transform, "p" + i).position = new Vector3(i * 10f, 0f, 0f);
            }
            var linha = rota.AddComponent<LineRenderer>();
            rota.AddComponent<LineRendererGPS>();
            Host.Frames(101);
            Assert.Equal(3, linha.positionCount);
            Assert.Equal(new Vector3(20f, 0f, 0f), linha.GetPosition(2));
            Assert.True(linha.startWidth == 5f && rota.layer == 27 && linha.material.color == Color.red);

            rota.transform.Find("p2").position = new Vector3(20f, 0f, 30f);
            Host.Frames(100);
            Assert.Equal(new Vector3(20f, 0f, 0f), linha.GetPosition(2));
            Host.Frames(50);
            Assert.Equal(new Vector3(20f, 0f, 30f), linha.GetPosition(2));
        }

        [Fact]
        public void SceneryTurnsSmokesAndShowsLitterTrainsAndCarSoundsByChance()
        {
            var moinho = Scenes.AddRoot("Moinho", typeof(Muehlenrad));
            // Each chimney survives or destroys itself by chance. The comparison with null uses
            // Unity's overloaded equality, so destroyed ones count as null, and the range 21 to 39
            // requires some of each.
            var chamines = Enumerable.Range(0, 40).Select(i => Scenes.AddRoot("Chamine", typeof(SchornsteinRauch))).ToList();
            Host.Frames(50);
            // The mill wheel turns one degree a frame about z: 50 frames give 50 degrees.
            Assert.Equal(50f, moinho.transform.localEulerAngles.z, 2);
            Assert.InRange(chamines.Count(c => c != null), 21, 39);

            var lixos = Cena<LixosDaRua>("Lixos", l =>
            {
                // At chance 100, exactly one of the three hidden litter objects is switched on.
                l.chanceMostrarLixoEm100 = 100;
                l.lixos = new[] { "lata", "saco", "caixa" }.Select(n => Filho(l.transform, n).gameObject).ToArray();
                Array.ForEach(l.lixos, x => x.SetActive(false));
            });
            Assert.Equal(1, lixos.lixos.Count(x => x.activeSelf));

            Assert.True(Cena<CyveviaTremParadoRandom>("Trem", t => t.chanceDeAparecerEm100 = 100).objPraAtivar.activeSelf);
            var tocando = Cena<somCarroAleatorioTocaOuNao>("Carro", s => s.chanceEm100 = 100).meuSom;
            // Chance 100 starts a looping, enabled sound. Chance -1 leaves the source disabled and
            // silent.
            var mudo = Cena<somCarroAleatorioTocaOuNao>("Carro", s => s.chanceEm100 = -1).meuSom;
            Assert.True(tocando.enabled && tocando.isPlaying && tocando.loop);
            Assert.False(mudo.enabled || mudo.isPlaying);
        }

        [Fact]
        public void SceneryFollowsTheOptionsAndTheTerminalPlaysItsSoundsInTurn()
        {
            // With the three options off, each of the next three scripts destroys its own object.
            // Sound is turned back on before the terminal is built, so only that one keeps
            // playing.
            MEPCONTROL.usarSomAmbiente = false;
            MEPCONTROL.usarParticulasCenario = false;
            MEPCONTROL.usarPontosNaDireitaEmCorredores = false;
            var semSom = Cena<SomTerminal>("SemSom");
            var particulas = Cena<CyveviaDestroyParticulas>("Fumaca");
            var ponto = Cena<PontoDireitaOpcionalNoCorredor>("PontoDireita");
            MEPCONTROL.usarSomAmbiente = true;
            Cena<SomTerminal>("Terminal", s => s.sons = new[] { new AudioClip(), new AudioClip() });
            // After 1501 frames, past the 10 to 30 s window, the first sound chosen has index 1.
            // The next one, 3000 frames later, is index 0.
            Host.Frames(1501);
            Assert.True(semSom == null && particulas == null && ponto == null);
            // The first sound within 10-30 s, the next one 60 s later; none while the demo audio plays.
            Assert.Equal("1", Run("get Terminal/SomTerminal.idAtual"));
            Host.Frames(3000);
            Assert.Equal("0", Run("get Terminal/SomTerminal.idAtual"));
            // While the demo's AudioSource plays, the terminal stays on index 0 through another 60
            // s.
            audioDemo.ass = new GameObject("demo").AddComponent<AudioSource>();
            audioDemo.ass.Play();
            Host.Frames(3000);
            Assert.Equal("0", Run("get Terminal/SomTerminal.idAtual"));

            var arvore = new GameObject("arvore");
            for (int i = 0; i < 2; i++)
            {
                // The two placeholders share the tag that the placer searches for. A clone of the
                // tree appears at each one, in the order (0,0,3) then (7,0,3).
                var lugar = new GameObject("lugar" + i) { tag = "placeArvore" };
                lugar.transform.position = new Vector3(i * 7f, 0f, 3f);
            }
            Cena<ColocaArvoreEmTalPonto>("Arvores", c => { c.arvores = new[] { arvore }; c.tagDasPlaceholders = "placeArvore"; }).ColocaAgora();
            var plantadas = Host.RootObjects().Where(g => g.name == "arvore(Clone)").Select(g => g.transform.position).ToList();
            Assert.Equal(new[] { new Vector3(0f, 0f, 3f), new Vector3(7f, 0f, 3f) }, plantadas);

            // Power lines: drawn through the poles with their material; without one, the error and no line.
            var fio = Cena<LineRendererPoste>("Fio", f => Filho(f.transform, "poste").position = new Vector3(0f, 8f, 0f));
            Cena<LineRendererPoste>("FioSemMaterial", f => f.material = null);
            Host.Frames(101);
            Assert.Equal(new Vector3(0f, 8f, 0f), fio.GetComponent<LineRenderer>().GetPosition(0));
            Assert.Contains(Log, l => l.Contains("O fio de poste FioSemMaterial precisa ter o material associado!"));
        }

        [Fact]
        public void AsyncObjectIsStreamedInWithin500mAndOutBeyond()
        {
            // Distance is measured from the MainCamera. At the origin the building is 100 m away,
            // inside the 500 m range.
            var cam = Scenes.AddRoot("Main Camera", typeof(Camera));
            cam.tag = "MainCamera";
            // The resource's clone is placed as a child at local zero, so it takes the holder's
            // world position.
            var predio = Cena<InstanciaObjAsync>("Predio", p => { p.resourcePath = "objsMapas/predio1"; p.transform.position = new Vector3(0f, 0f, 100f); });
            Host.Frames(52);
            Transform copia = predio.transform.Find("predio1(Clone)");
            Assert.Equal(Vector3.zero, copia.localPosition);
            Assert.Equal(new Vector3(0f, 0f, 100f), copia.position);

            // At z = 700 the camera is 600 m away, so within 350 frames the clone is removed.
            // Moving back to the origin loads it in again.
            cam.transform.position = new Vector3(0f, 0f, 700f);
            Host.Frames(350);
            Assert.Equal(0, predio.transform.childCount);
            cam.transform.position = Vector3.zero;
            Host.Frames(350);
            Assert.Equal(1, predio.transform.childCount);
        }

        [Fact]
        public void ExampleSpawnsOnReturnAndSpaceAndTheLoaderOpensItsScene()
        {
            var exemplo = Cena<exemploAsyncCyvevia>("Exemplo");
            // Return and Space each spawn one prefab clone as a child of the example object.
            Tap(KeyCode.Return);
            Tap(KeyCode.Space);
            Assert.NotNull(exemplo.transform.Find("pbcDesativado(Clone)"));
            Assert.NotNull(exemplo.transform.Find("refObj(Clone)"));

            var carrega = Cena<carregaCenaAsync>("Carregando");
            // Within 5 frames the loader has switched the active scene and filled its circular
            // progress image to 1.
            Host.Frames(5);
            Assert.Equal("cena3 cyvevia predios novos", ActiveScene);
            Assert.Equal(1f, carrega.circularSilder.fillAmount);
        }

        [Fact]
        public void PcSkinComesFromItsFileAndKeypadCyclesTheBuiltInPaints()
        {
            // PNG bytes written under a .jpg name. The 3-pixel width afterwards shows that the
            // skin came from this file and not from the built-in paints.
            var png = new Texture2D(3, 2);
            Directory.CreateDirectory(Path.Combine(Data, "skins"));
            File.WriteAllBytes(Path.Combine(Data, "skins", "millenniumpbc.jpg"), png.EncodeToPNG());
            var pintura = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
            var lataria = new GameObject("lataria").AddComponent<MeshRenderer>();
            Cena<carregaSkinPC>("pbc", s => { s.pecasPraMudarSkin = new Renderer[] { lataria }; s.texturasEmbutidas = pintura; });
            // The file's request is done a frame after Start: the skin is painted once it is.
            Host.Frames(2);
            Assert.Equal(3, lataria.material.mainTexture.width);

            // Keypad8 steps forward through the three built-in paints: index 1, then 2, then
            // wrapping to 0. Keypad9 steps back but stops at the first paint instead of wrapping.
            Tap(KeyCode.Keypad8);
            Assert.Same(pintura[1], lataria.material.mainTexture);
            Tap(KeyCode.Keypad8);
            Tap(KeyCode.Keypad8);
            Assert.Same(pintura[0], lataria.material.mainTexture);
            // Back from the first paint lands on the first again, not on the last.
            Tap(KeyCode.Keypad9);
            Assert.Same(pintura[0], lataria.material.mainTexture);
        }

        [Fact]
        public void UtilsCacheLoadedFilesHashAndEscape()
        {
            string img = Path.Combine(Data, "tex.png"), som = Path.Combine(Data, "som.wav"), abc = Path.Combine(Data, "abc.txt");
            File.WriteAllBytes(img, new Texture2D(4, 2).EncodeToPNG());
            File.WriteAllBytes(som, new byte[44]);
            File.WriteAllText(abc, "abc");
            // A second load of the same path returns the cached instance and logs "Imagem
            // reutilizada". A missing path returns null, and for sounds it logs "Som inexistente".
            Texture2D tex = CyveviaUtils.CarregaTextura(img);
            Assert.Equal(4, tex.width);
            Assert.Same(tex, CyveviaUtils.CarregaTextura(img));
            Assert.Same(CyveviaUtils.CarregaSom(som), CyveviaUtils.CarregaSom(som));
            Assert.Contains(Log, l => l.EndsWith("Imagem reutilizada: " + img));
            Assert.Null(CyveviaUtils.CarregaTextura(img + "x"));
            Assert.Null(CyveviaUtils.CarregaSom(som + "x"));
            Assert.Contains(Log, l => l.EndsWith("Som inexistente: " + som + "x"));

            // This is the MD5 of the three bytes "abc". The file and stream versions must agree,
            // as lowercase hex.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CyveviaUtils.CalculateMD5FromFile(abc));
            using (var s = File.OpenRead(abc))
            {
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CyveviaUtils.CalculateMD5FromStream(s));
            }
            Assert.Equal("a\\u00e7\\u00e3o", CyveviaUtils.EscapeToAscii("ação"));

            // The low-pass output tracks its input frame by frame.
            float saida = 0f;
            // One frame runs first, so the filter has a frame time to work with. One hundred steps
            // toward 10 with factor 5 then settle within 0.1 of the input.
            Host.Frame();
            for (int i = 0; i < 100; i++)
            {
                saida = CyveviaUtils.LowPassFloat(10f, saida, 5f);
            }
            Assert.InRange(saida, 9.9f, 10f);
        }

        [Fact]
        public void ClusteringGroupsNearItemsMergesTheirMeshesAndUnclusterUndoesIt()
        {
            var cidade = new GameObject("Cidade");
            var gerente = cidade.AddComponent<ClusteringManager>();
            // With a 10 m radius, the houses at 0 and 2 form one cluster, and those at 100 and 103
            // form another.
            gerente.clusterRadius = 10f;
            foreach (float x in new[] { 0f, 2f, 100f, 103f })
            {
                Transform item = Filho(cidade.transform, "casa" + x);
                item.position = new Vector3(x, 0f, 0f);
                // Each house has one triangle of 3 vertices spanning one unit on x and y.
                item.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
                item.gameObject.AddComponent<MeshRenderer>();
            }
            gerente.Cluster();
            // Neither message may appear, so no reparenting or mesh combine step may fail during
            // clustering.
            Assert.DoesNotContain(Log, l => l.Contains("Cannot set the parent"));
            Assert.DoesNotContain(Log, l => l.Contains("Combine mesh instance"));
            Transform clusters = cidade.transform.Find("clusters");
            Assert.Equal(2, clusters.childCount);
            // The second cluster merges two triangles into 6 vertices. Its bounds span x from 100
            // to 104 and y from 0 to 1, which puts the world centre at (102, 0.5, 0).
            Mesh junta = clusters.GetChild(1).GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(6, junta.vertexCount);
            Assert.Equal(new Vector3(102f, 0.5f, 0f), clusters.GetChild(1).TransformPoint(junta.bounds.center));
            // Clustering moves the houses under clusters/cluster and hides their own renderers,
            // because the merged mesh draws them instead.
            Assert.False(cidade.transform.Find("clusters/cluster/casa0").GetComponent<Renderer>().enabled);

            // Unclustering deletes the clusters object, returns the houses to the city and shows
            // their renderers again.
            gerente.Uncluster();
            Assert.Null(cidade.transform.Find("clusters"));
            Assert.True(cidade.transform.Find("casa103").GetComponent<Renderer>().enabled);

            // The batching and combine markers only sit on the objects; the batching call has nothing to draw.
            Scenes.AddRoot("Predios", typeof(CombineChildrenPlus), typeof(CustomObjectCombineTool), typeof(CyveviaStaticBatching));
            // Run "call" returns "ok" when the method completes, even with no static meshes in the
            // scene.
            Assert.Equal("ok", Run("call Predios/CyveviaStaticBatching.BatchaJa"));
        }

        [Fact]
        public void BattlehubRunTicksAnimationsAndItemContainerAnnouncesSelection()
        {
            Scenes.AddRoot("Run", typeof(Battlehub.Utils.Run));
            Vector3 visto = Vector3.zero;
            bool fim = false;
            // This animates from 0 to 10 on x over one second. After 25 frames the callback has
            // seen 5, halfway, and has not yet been told the animation is complete.
            Battlehub.Utils.Run.Instance.Animation(new Vector3AnimationInfo(Vector3.zero, new Vector3(10f, 0f, 0f), 1f, null, (o, v, t, completo) => { visto = v; fim = completo; }));
            Host.Frames(25);
            Assert.Equal(5f, visto.x, 3);
            Assert.False(fim);
            Host.Frames(30);
            Assert.True(fim && visto.x == 10f);
            // A second Run takes over Instance and logs that another instance already exists.
            var segundo = Scenes.AddRoot("Run2", typeof(Battlehub.Utils.Run)).GetComponent<Battlehub.Utils.Run>();
            Assert.Same(segundo, Battlehub.Utils.Run.Instance);
            Assert.Contains(Log, l => l.Contains("Another instance of Animation already exist"));

            var item = Scenes.AddRoot("Item", typeof(ItemContainer)).GetComponent<ItemContainer>();
            object quem = null;
            EventHandler h = (s, e) => quem = s;
            ItemContainer.Selected += h;
            try
            {
                ((IPointerDownHandler)item).OnPointerDown(new PointerEventData());
                Assert.Same(item, quem);
                Assert.True(item.IsSelected);
            }
            finally
            {
                // Selected is static, so the handler would outlive this fact and keep firing into
                // its captured local unless it is removed, even after a failed assert.
                ItemContainer.Selected -= h;
            }
        }
    }
}
