/*
 * Starts the "carregaMapa" scene as the loading screen does, from the mapa and entrypoint prefs,
 * and checks what the map sets up: tiles, the player's bus and camera, traffic and scenery
 * settings, save games, night and rain, screenshots, overlays, input handling and the conductor.
 * StartMap is the shared path: it writes the prefs, loads the scene, runs one frame, lets a test
 * change the scene, then runs 120 frames in which the bus gets placed. Aricanduva is the tiled map
 * and Matagal the untiled one, so tile and save tests use the first and refusals use the second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map: what "carregaMapa" starts (tiles, the player's bus, weather, overlays) and the save games.</summary>
    public class MapTests : GameTest
    {
        /// <summary>Starts the map named by the prefs as the loading screen does and runs until the bus is placed.</summary>
        void StartMap(string mapa, string entrypoint = "DEFAULT", Action antesDoBus = null)
        {
            // These prefs are read by the map scene while it loads, so they must be written before
            // Load.
            CyveviaPrefs.SetString("mapa", mapa);
            CyveviaPrefs.SetString("entrypoint", entrypoint);
            Load("carregaMapa");
            Host.Frame();
            // The hook runs after the first frame, when the map's objects exist but before the bus
            // is placed. This lets a test move or destroy an entry point.
            antesDoBus?.Invoke();
            Host.Frames(120);
        }

        /// <summary>
        /// The player's bus is reached through the mobile controls instance, which the map fills
        /// in.
        /// </summary>
        static GameObject Bus => CyveviaMobileControls.instance.busaoJogador;

        static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;

        [Fact]
        public void StartingATiledMapLoadsItsStartTileAndPutsTheBusAtTheRoute()
        {
            // The start tile comes from the prefs: "0x1" is loaded and sits at the origin.
            CyveviaPrefs.SetString("tileQueTemOEntryPoint", "0x1");
            CyveviaPrefs.SetInt("distanciaVisivel", 5000);
            CyveviaPrefs.SetInt("configAICarros", 2);
            // The hook moves the "767 TP" entry point to (10, 0, 5), and the bus is expected to
            // end up exactly there.
            StartMap("Aricanduva", "767 TP", () => GameObject.Find("767 TP").transform.position = new Vector3(10, 0, 5));

            Assert.Equal("Aricanduva", ActiveScene);
            Assert.Equal(Vector3.zero, GameObject.Find("0x1").transform.position);
            Assert.Equal("pbc", Bus.name);
            Assert.Equal(new Vector3(10, 0, 5), Bus.transform.position);
            Assert.Same(Bus.transform, Find<MouseOrbitCSHARP>().Target);
            Assert.Equal("767 TP", MEPCONTROL.instance.entryPoint.name);
            // Starting the map leaves -1 in the letreiro pref.
            Assert.Equal(-1, CyveviaPrefs.GetInt("letreiro", 0));
            Assert.False(CyveviaMobileControls.instance.telaEspera.activeSelf);
            // The outside FOV slider is wired to the main camera's field of view.
            CyveviaMobileControls.instance.sliderFovExterno.value = 70f;
            Assert.Equal(70f, Camera.main.fieldOfView);
            // The pref asks for 5000, yet the map runs with a visible distance of 1000.
            Assert.Equal(1000f, MEPCONTROL.distanciaVisivel);
            // A configAICarros value of 2 selects Mid, and the matching traffic prefab is
            // instantiated.
            Assert.Equal(MEPCONTROL.TiposAICarros.Mid, MEPCONTROL.configAICarros);
            Assert.NotNull(GameObject.Find("AIVehicles_mid(Clone)"));
            // The low-detail skins and ads scenes for the map are loaded alongside it.
            Assert.True(Loaded("Aricanduva_skins_low") && Loaded("Aricanduva_ads_low"));
        }

        [Fact]
        public void AMissingRouteFallsBackToDefaultAndAMissingDefaultIsLogged()
        {
            // An unknown route name falls back to DEFAULT on both maps.
            StartMap("Matagal", "nao existe");
            Assert.Equal("DEFAULT", MEPCONTROL.instance.entryPoint.name);
            StartMap("Aricanduva", "nao existe");
            Assert.Equal("DEFAULT", MEPCONTROL.instance.entryPoint.name);

            // With DEFAULT destroyed as well there is nothing to fall back to, and the missing
            // name is logged.
            StartMap("Matagal", "nao existe", () => UnityEngine.Object.Destroy(GameObject.Find("Entrypoints/DEFAULT")));
            Assert.Contains(Log, l => l.Contains("Faltou o entrypoint nao existe"));
        }

        [Fact]
        public void DetailsOnAMapWithoutADetailSceneLeaveNoLoadPending()
        {
            CyveviaPrefs.SetInt("usarDetalhesExtras1", 1);
            // The detail scene is reported as absent from the build, so asking for details must
            // not leave the pending-load counter above 0.
            Host.SceneInBuild = n => n != "Matagal_det1";
            StartMap("Matagal");
            Assert.Equal(0, MEPCONTROL.contadorCenasCarregandoNaoTiled);
        }

        [Fact]
        public void TileTriggersLoadTheNeighbourTowardsTheCameraOneAtATimeAndFarTilesUnload()
        {
            StartMap("Aricanduva");
            var poste = new GameObject("poste") { tag = MEPCONTROL.strNightlightsRealLights };
            // A nonzero loading counter blocks new tile loads, so while it is 1 the neighbour
            // never appears, however long the bus waits near it.
            GerenciaTiles.contadorCenasCarregando = 1;
            // At x 1000 the bus sits inside tile 0x0, on the side towards tile 1x0.
            Bus.transform.position = new Vector3(1000, 0, 0);
            Host.Frames(600);
            Assert.Null(GameObject.Find("1x0"));
            GerenciaTiles.contadorCenasCarregando = 0;
            Host.Frames(200);
            // Tiles are 3000 units apart: 1x0 goes to (3000, 0, 0) and 0x-1 to (0, 0, -3000).
            Assert.Equal(new Vector3(3000, 0, 0), GameObject.Find("1x0").transform.position);
            Assert.Equal(new Vector3(0, 0, -3000), GameObject.Find("0x-1").transform.position);
            Assert.False(Loaded("Aricanduva_-1x0") || Loaded("Aricanduva_0x1"));
            // The street light tagged for night lights is destroyed during the tile work.
            Assert.True(poste == null);

            // With the interior camera on and the bus at x 8000, far from the start tile, 1500
            // frames unload it and empty the scene list.
            MEPCONTROL.ehCameraInterna = true;
            Bus.transform.position = new Vector3(8000, 0, 0);
            Host.Frames(1500);
            Assert.False(Loaded("Aricanduva_0x0"));
            Assert.Empty(GerenciaTiles.listaDeCenas);
        }

        [Fact]
        public void SavingDuringPlayWritesTheSaveAndLoadingItPutsTilesAndBusBack()
        {
            StartMap("Aricanduva", "767 TP");
            // The bus and tile positions are changed first so the save has values of its own to
            // write.
            Bus.transform.position = new Vector3(100, 2, 50);
            GameObject.Find("0x0").transform.position = new Vector3(0, 0, 3000);
            // Arguments after the method name are passed to it; the save is written to
            // savegames/1.txt under the test folder.
            Run("call GerenciaSaveGames.SaveSaveGame 1.txt true");
            Host.Frames(2);

            string save = File.ReadAllText(Path.Combine(Data, "savegames", "1.txt"));
            Assert.Contains("posBusX = 100", save);
            Assert.Contains("tile1 = 0x0", save);
            Assert.Contains("Savegame criado com sucesso!", EasyMessageBox.Open.Last().Message);

            // With loadSaveGame on, the map start reads the save named in arqSaveGame instead of
            // the DEFAULT route.
            CyveviaPrefs.SetInt("loadSaveGame", 1);
            CyveviaPrefs.SetString("arqSaveGame", "1.txt");
            StartMap("Aricanduva", "DEFAULT");
            Assert.Equal(new Vector3(0, 0, 3000), GameObject.Find("0x0").transform.position);
            // The bus comes back 0.5 higher than saved, and the route is restored from the save as
            // "767 TP".
            Assert.Equal(new Vector3(100, 2.5f, 50), Bus.transform.position);
            Assert.Equal("767 TP", CyveviaPrefs.GetString("entrypoint", ""));
        }

        [Fact]
        public void SavingOnAMapWithoutTilesIsRefusedAndAMissingSaveIsReported()
        {
            StartMap("Matagal");
            // On the untiled map the save is refused with a message and no file is written.
            Run("call GerenciaSaveGames.SaveSaveGame 1.txt true");
            Assert.Equal("Este recurso funciona só no mapa Aricanduva!", EasyMessageBox.Open.Last().Message);
            Assert.False(File.Exists(Path.Combine(Data, "savegames", "1.txt")));

            CyveviaPrefs.SetInt("loadSaveGame", 1);
            // A save file that does not exist is reported in a message box when the map starts.
            CyveviaPrefs.SetString("arqSaveGame", "9.txt");
            StartMap("Aricanduva");
            Assert.StartsWith("Savegame inexistente", EasyMessageBox.Open.Last().Message);
        }

        [Fact]
        public void NightPicksTheDarkLightAndSkyAndRainAColderDayWithRainUmbrellasAndWater()
        {
            // Night with simple mode 1 and sky index 2 selects the night skybox 2 and a sun
            // intensity of 0.3.
            CyveviaPrefs.SetInt("jogarANoite", 1);
            CyveviaPrefs.SetInt("modoNoiteSimples", 1);
            CyveviaPrefs.SetInt("indexCeuNoite", 2);
            StartMap("Matagal");
            Assert.Equal("imgsSkyBoxNoite/2", RenderSettings.skybox.name);
            Assert.Equal(0.3f, MEPCONTROL.instance.lampadaSol.intensity);
            Assert.Equal(new Color(0.2446105f, 0.2363213f, 0.3455882f), RenderSettings.ambientSkyColor);
            Assert.InRange(MEPCONTROL.temperaturaExterna, 18f, 24f);
            Assert.Null(Find<CyveviaChuva>());
            // Changing the sky after index 2 gives index 0, which is both stored in the prefs and
            // applied.
            MEPCONTROL.ClicouTrocaCeu();
            Assert.Equal(0, CyveviaPrefs.GetInt("indexCeuNoite", -1));
            Assert.Equal("imgsSkyBoxNoite/0", RenderSettings.skybox.name);

            // A rainy day with simple mode 2 gives sun 0.5, the rain skybox, a temperature between
            // 18 and 21, and light rain only.
            CyveviaPrefs.SetInt("jogarANoite", 0);
            CyveviaPrefs.SetInt("modoNoiteSimples", 2);
            CyveviaPrefs.SetInt("tahChovendo", 1);
            CyveviaPrefs.SetInt("usarGuardaChuva", 1);
            CyveviaPrefs.SetInt("agua", 0);
            StartMap("Matagal");
            Assert.Equal(0.5f, MEPCONTROL.instance.lampadaSol.intensity);
            Assert.Equal(new Color(0.2869269f, 0.4786547f, 0.6397059f), RenderSettings.ambientSkyColor);
            Assert.Equal("imgsSkyBoxDiaChuva/0", RenderSettings.skybox.name);
            Assert.InRange(MEPCONTROL.temperaturaExterna, 18f, 21f);
            var chuva = Find<CyveviaChuva>();
            Assert.Equal("objChuvaLeve(Clone)", chuva.name);
            Assert.True(chuva.chuvaLeve.activeSelf && !chuva.chuvaMedia.activeSelf && !chuva.chuvaPesada.activeSelf);
            // The rain object is placed at the main camera's position.
            Assert.Equal(Camera.main.transform.position, chuva.transform.position);
            Assert.NotNull(chuva.GetComponent<CyveviaChuvaVidrosJogadorUltra>());
            Assert.NotNull(PoolUmbrellas.instance.GetUmbrellaFromPool(false));
            // With agua at 0, the water object keeps no water script and the PC water object is
            // absent.
            Assert.Null(GameObject.Find("Agua").GetComponent<WaterBasicCYVEVIA>());
            Assert.Null(GameObject.Find("AguaPC"));
        }

        [Fact]
        public void TheScreenshotButtonAndF9WriteTheirPictures()
        {
            StartMap("Matagal");
            // The press, the release and a frame go through Player commands, as a person would
            // type them.
            Run("press Screenshot");
            Run("release Screenshot");
            Run("frames 1");
            // Exactly one png is written, with a name of eight and six characters joined by a
            // dash.
            Assert.Single(Directory.GetFiles(Path.Combine(Data, "screenshots"), "????????-??????.png"));

            string pasta = Environment.CurrentDirectory;
            try
            {
                // F9 writes screenshot1.png to the current directory, so the test points that at
                // its own folder and restores it afterwards.
                Environment.CurrentDirectory = Data;
                Tap(KeyCode.F9);
                Assert.True(File.Exists(Path.Combine(Data, "screenshot1.png")));
            }
            finally
            {
                Environment.CurrentDirectory = pasta;
            }
        }

        [Fact]
        public void OverlaysFollowTheMenuKeyAndTheirSettings()
        {
            // mostrarFPS is on, yet the FPS canvas stays hidden until the Menu key is pressed.
            CyveviaPrefs.SetInt("mostrarFPS", 1);
            StartMap("Matagal");
            var fps = Find<FPSDisplayNovo>();
            Assert.False(fps.canvasFPSNovo.activeSelf);
            Tap(KeyCode.Menu);
            Assert.True(fps.canvasFPSNovo.activeSelf);
            Assert.Equal("0", fps.txtVelocidade.text);
            var info = Find<InfoDisplay>().GetComponent<UnityEngine.UI.Text>();
            Assert.True(info.enabled);
            Assert.Contains("F9: luz da rua", info.text);
            MEPCONTROL.mostrarSystemInfo = true;
            Host.Frame();
            // Turning on mostrarSystemInfo activates the stats monitor's object on the next frame.
            Assert.True(CyveviaStatsMonitor.instac.obj.activeSelf);
            // Leaving for the menu stores mostrarFPSNovo as 1.
            Load("menu");
            Assert.Equal(1, CyveviaPrefs.GetInt("mostrarFPSNovo", 0));
        }

        [Fact]
        public void MapControlTracksModifiersBlocksInputUnderTheConsoleFallsBackForWeakMachinesAndQuits()
        {
            StartMap("Matagal");
            Host.SetKey(KeyCode.LeftShift, true);
            // While the console is open the game ignores input: the Screenshot button writes
            // nothing, though Shift is still tracked.
            CyveviaCanvasPC.consoleAtivo = true;
            Run("press Screenshot");
            Run("release Screenshot");
            Run("frames 1");
            Assert.True(MEPCONTROL.apertandoShift && MEPCONTROL.apertandoTeclaModificadoraGeral());
            Assert.False(MEPCONTROL.allowGameInput);
            Assert.Empty(Directory.GetFiles(Path.Combine(Data, "screenshots")));

            // The weak-machine setting shortens the camera to 200, caps traffic at 10 cars and
            // switches bloom off.
            Run("call MEPCONTROL.PCMtoFraco");
            Assert.Equal(200f, Camera.main.farClipPlane);
            Assert.Equal(10, MEPAI_Traffic_System_Controller.maxCars);
            Assert.False(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled);
            // Quitting reaches the host's quit call.
            Run("call MEPCONTROL.SairDoJogo");
            Assert.True(Host.QuitCalled);
        }

        [Fact]
        public void TheCollectorOptionBringsTheConductorWhoSpeaksOnceEveryoneIsOffAndTheDoorLeavesTurn()
        {
            // With usarCobrador on, the map places the conductor prefab under the bus's conductor
            // position.
            CyveviaPrefs.SetInt("usarCobrador", 1);
            StartMap("Aricanduva");
            var ctrl = Bus.GetComponent<Cyvevia.CYVEVIAControlesBus>();
            var fala = ctrl.posCobrador.GetComponentInChildren<cobradorFala>();
            Assert.Equal("cobrador(Clone)", fala.name);

            // A passenger that wants to get off keeps the conductor quiet, even with the stop
            // requested and the door open.
            var quer = new GameObject("quer").AddComponent<Passageiros>();
            quer.vaiDescer = true;
            ctrl.LigaParadaSolicitada(true);
            Run("press Right Door 1");
            Run("frames 1");
            Run("release Right Door 1");
            Run("frames 50");
            // The two leaves of the front door turn opposite ways, to 90 and 270 degrees.
            Assert.Equal(90f, Bus.transform.Find("meshCompleto/model/1R1").localEulerAngles.y, 1);
            Assert.Equal(270f, Bus.transform.Find("meshCompleto/model/1R2").localEulerAngles.y, 1);
            Host.Frames(600);
            Assert.False(fala.somFonte.isPlaying);   // not while a passenger still wants to get off
            quer.vaiDescer = false;
            // Up to 200 frames are allowed for the conductor's log line, after which his speech
            // must be playing a clip from his list of door-closing sounds.
            for (int i = 0; i < 200 && !Log.Contains("Cobrador bateu o aviso"); i++)
            {
                Host.Frame();
            }
            Assert.True(fala.somFonte.isPlaying);
            Assert.Contains(fala.somFonte.clip, fala.sonsCobradorFechouBarulhos);
        }
    }
}
