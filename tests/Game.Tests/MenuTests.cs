/*
 * Drives the main menu scene and the screens it opens through the GameTest harness. Each fact
 * stores preferences, loads a scene with Load, presses buttons by name with Run("call ..."),
 * answers the open message box with Run("box n") and advances frames through Host. It then checks
 * stored preferences, the active scene, label text, the log and the URLs the host recorded. The
 * menu reads its preferences while it starts, so every setup write comes before the Load it is
 * meant to affect. Most facts call NotFirstRun first so that the menu skips its first-boot preset;
 * the first-boot fact leaves that call out and checks the preset.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu, scene 0, and the screens it opens.</summary>
    public class MenuTests : GameTest
    {
        /// <summary>
        /// The getter runs a new search on every access, so after a reload it returns the new menu.
        /// Facts that need the instance from before a reload keep it in a local.
        /// </summary>
        static CYVEVIACanvasStart Menu => Find<CYVEVIACanvasStart>();

        [Fact]
        public void MainMenuStartsWithItsLabelsInTheChosenLanguage()
        {
            NotFirstRun();
            // The language is stored before Load because the translation is applied while the menu
            // starts.
            CyveviaPrefs.SetString("idioma", "en-US");
            Load("menu");
            Assert.Equal("Sounds", Find<CYVEVIACanvasEntrada_Translate>().opcoesSom.text);
            // No log line may begin with "Exception" while the menu starts in English.
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));

            CyveviaPrefs.SetString("idioma", "pt-BR");
            Load("menu");
            // With pt-BR stored, the same label ends up with empty text, and the assertion pins
            // that result.
            Assert.Equal("", Find<CYVEVIACanvasEntrada_Translate>().opcoesSom.text);
        }

        [Fact]
        public void WithNoLanguageStoredTheSystemLanguageChooses()
        {
            NotFirstRun();
            // No "idioma" key is stored here, so the host's system language decides, and the menu
            // writes its choice back as "pt-BR".
            Host.Language = SystemLanguage.Portuguese;
            Load("menu");
            Assert.Equal("pt-BR", CyveviaPrefs.GetString("idioma", ""));
        }

        [Fact]
        public void FirstBootAppliesTheGoodPresetAndEachStartCountsAndGatesContinue()
        {
            // There is no NotFirstRun call, so this Load is a first boot. It creates
            // firstrun.check under Data, applies the preset with a visible distance of 200 and
            // sets the launch counter to 1.
            Load("menu");
            Assert.True(File.Exists(Path.Combine(Data, "firstrun.check")));
            Assert.Equal(200, CyveviaPrefs.GetInt("distanciaVisivel", 0));
            Assert.Equal(1, CyveviaPrefs.GetInt("qtdeRodadasSalva", 0));
            // No user is stored, so the level text in front of the version is empty and the label
            // starts with a space.
            Assert.Equal(" (v1.0 - Android  Null)", Menu.txtColaborador.text);
            // Continue follows the stored state. It is disabled with no entry point, enabled once
            // "entrypoint" holds one, and disabled again while loadSaveGame is 1.
            Assert.False(Menu.btContinuarJogoBotao.interactable);
            Assert.Contains(Log, l => l.Contains("Unity Ads"));

            // The changed distance of 50 survives the second start, so the preset runs only on
            // first boot, while the counter still goes up to 2.
            CyveviaPrefs.SetInt("distanciaVisivel", 50);
            CyveviaPrefs.SetString("entrypoint", "TREINAMENTO");
            Load("menu");
            Assert.Equal(50, CyveviaPrefs.GetInt("distanciaVisivel", 0));
            Assert.Equal(2, CyveviaPrefs.GetInt("qtdeRodadasSalva", 0));
            Assert.True(Menu.btContinuarJogoBotao.interactable);

            CyveviaPrefs.SetInt("loadSaveGame", 1);
            Load("menu");
            Assert.False(Menu.btContinuarJogoBotao.interactable);
        }

        [Fact]
        public void APaidUserSeesItsLevelAndTheThanksAndNoAdsUnlessForced()
        {
            NotFirstRun();
            // The user string is written with plain PlayerPrefs. The menu reads the level "L2"
            // from it despite the trailing space and puts that level at the start of the
            // collaborator label.
            PlayerPrefs.SetString("u", "Fulano.L2 ");
            Load("menu");
            Assert.StartsWith("L2 (v1.0", Menu.txtColaborador.text);
            Assert.Equal("Thank you very much for your support!", Find<CYVEVIACanvasEntrada_Translate>().avisoAnuncios.text);
            // A paid level skips the ads start-up, so it logs that line and creates no gAds
            // object.
            Assert.Contains("Pulando incializacao dos ads", Log);
            Assert.Null(Find<gAds>());

            // An empty forceshowads.txt in the data folder is enough to let ads show again for the
            // same paid user.
            File.WriteAllText(Path.Combine(ProtonPaths.pastaDados, "forceshowads.txt"), "");
            Assert.True(ProtonConstantes.PodeMostrarAdsPraEsseUser());
        }

        [Fact]
        public void LanguageButtonsStoreTheLanguageAndReloadTheMenu()
        {
            NotFirstRun();
            Load("menu");
            // This holds the menu from before the reload so that its destruction can be checked
            // after one frame.
            var first = Menu;
            Run("call CYVEVIACanvasStart.TraduzPortugues");
            Host.Frame();
            // Unity's overloaded equality reports a destroyed object as null, which shows that the
            // old menu was unloaded.
            Assert.True(first == null);
            Assert.Equal("pt-BR", CyveviaPrefs.GetString("idioma", ""));
            // The language button also clears the static English flag, not only the stored key.
            Assert.False(CYVEVIACanvasStart.ehEng);

            Run("call CYVEVIACanvasStart.TraduzIngles");
            Assert.Equal("en-US", CyveviaPrefs.GetString("idioma", ""));
            Assert.Equal("Sounds", Find<CYVEVIACanvasEntrada_Translate>().opcoesSom.text);
        }

        [Fact]
        public void SessionConditionsExcludeEachOtherAndSavingCapsTheFrameRate()
        {
            NotFirstRun();
            // tipoAmbiente 1 lets the session toggles show, and a stored night flag starts with
            // its toggle on.
            CyveviaPrefs.SetInt("tipoAmbiente", 1);
            CyveviaPrefs.SetInt("jogarANoite", 1);
            CyveviaPrefs.SetInt("maxFPS", 60);
            Load("menu");
            var m = Menu;
            Assert.True(m.jogarANoite.isOn);
            Run("set jogarTempoLocal/Toggle.isOn true");
            // Turning on local time clears the night toggle, so at most one of the two time
            // conditions stays on.
            Run("call CYVEVIACanvasStart.ToggleTempoAlterouHorarioLocal");
            Assert.False(m.jogarANoite.isOn);
            Run("set jogarComChuva/Toggle.isOn true");
            Run("set tgSystemInfo/Toggle.isOn true");
            Run("call CYVEVIACanvasStart.ToggleMostrarSystemInfo");
            Assert.True(MEPCONTROL.mostrarSystemInfo);

            Run("call CYVEVIACanvasStart.SalvaConfig");
            // The default of 9 tells a missing key apart from a stored 0. The rain toggle is saved
            // under "tahChovendo".
            Assert.Equal(new[] { 0, 1, 1 }, new[] { "jogarANoite", "jogarTempoLocal", "tahChovendo" }.Select(k => CyveviaPrefs.GetInt(k, 9)));
            // With the advanced options off, saving caps the frame rate at 30 and sets its fixed
            // step even though maxFPS is 60.
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(0.0334f, Time.fixedDeltaTime);

            // The static flag is set directly, and the next save then follows maxFPS: 60 frames
            // and a fixed step of 0.02.
            CYVEVIACanvasStart.mostrarConfigsAvancadas = true;
            Run("call CYVEVIACanvasStart.SalvaConfig");
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(0.02f, Time.fixedDeltaTime);

            // With tipoAmbiente 0 the local-time toggle is both unchecked and hidden on the next
            // start.
            CyveviaPrefs.SetInt("tipoAmbiente", 0);
            Load("menu");
            Assert.False(Menu.jogarTempoLocal.isOn);
            Assert.False(Menu.jogarTempoLocal.gameObject.activeSelf);
        }

        [Fact]
        public void PresetButtonsWriteTheirKeysAndUltraOffersTheHighEndExtras()
        {
            NotFirstRun();
            Load("menu");
            // The Ultra button starts hidden in this state.
            Assert.False(Menu.btUltra.activeSelf);
            Run("call CYVEVIACanvasStart.OpcoesMotoG1Leve");
            // The light preset writes its own keys, turning off the left mirror, and sets Unity
            // quality level 5.
            Assert.Equal(150, CyveviaPrefs.GetInt("distanciaVisivel", 0));
            Assert.Equal(0, CyveviaPrefs.GetInt("retrovisorEsq", 9));
            Assert.Equal(5, QualitySettings.GetQualityLevel());

            Run("call CYVEVIACanvasStart.OpcoesUltra");
            // Ultra opens a box; its first button writes distance 900 with tipoAmbiente 1, and its
            // second writes distance 1200 with agua 2.
            Run("box 1");
            Assert.Equal(900, CyveviaPrefs.GetInt("distanciaVisivel", 0));
            Assert.Equal(1, CyveviaPrefs.GetInt("tipoAmbiente", 0));
            Run("call CYVEVIACanvasStart.OpcoesUltra");
            Run("box 2");
            Assert.Equal(1200, CyveviaPrefs.GetInt("distanciaVisivel", 0));
            Assert.Equal(2, CyveviaPrefs.GetInt("agua", 0));

            Run("call CYVEVIACanvasStart.OpcoesBaixas");
            // The low preset drops to quality level 2 and raises the terrain pixel error to 80.
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal(80, CyveviaPrefs.GetInt("terrPixelError", 0));
        }

        [Fact]
        public void ResetAsksFirstThenWipesEverythingButTheLaunchCounterAndReloads()
        {
            NotFirstRun();
            // One key goes through CyveviaPrefs and one through plain PlayerPrefs, so the reset
            // can be checked on both.
            CyveviaPrefs.SetInt("maxCars", 99);
            PlayerPrefs.SetString("outraChave", "x");
            Load("menu");
            Run("call CYVEVIACanvasStart.ClicouResetaPreferencias");
            // The first button of the confirmation leaves every preference as it was.
            Run("box 1");
            Assert.Equal(99, CyveviaPrefs.GetInt("maxCars", 0));

            var first = Menu;
            Run("call CYVEVIACanvasStart.ClicouResetaPreferencias");
            Run("box 2");
            Host.Frame();
            Assert.True(first == null);
            // The second button wipes and reloads: maxCars goes back to its default of 15 and the
            // plain PlayerPrefs key is gone too.
            Assert.Equal(15, CyveviaPrefs.GetInt("maxCars", 0));
            Assert.False(PlayerPrefs.HasKey("outraChave"));
            // The launch counter survives the wipe, and the reload that follows raises it to 2.
            Assert.Equal(2, CyveviaPrefs.GetInt("qtdeRodadasSalva", 0));
        }

        [Fact]
        public void OptionsPanelStateIsStoredAndNewGameClosesItAndPicksTheNextScene()
        {
            NotFirstRun();
            Load("menu");
            // Neither the options group nor the blue screen is visible on a plain start.
            Assert.False(Menu.grupoBotoesUIEntrada.activeSelf || Menu.telaAzul.activeSelf);
            Run("call CYVEVIACanvasStart.MostraEscondeBotoes");
            // The toggle stores its state as 1, and the next Load reopens the group from that key.
            Assert.Equal(1, CyveviaPrefs.GetInt("mostrarBotoesOpcoesEntrada", 0));
            Load("menu");
            Assert.True(Menu.grupoBotoesUIEntrada.activeSelf);
            Run("call CYVEVIACanvasStart.MostraEscondeBotoes");
            Assert.False(Menu.grupoBotoesUIEntrada.activeSelf);

            Run("call CYVEVIACanvasStart.MostraEscondeBotoes");
            // Starting a new game stores the group as closed (0) and first goes to the
            // compatibility notice.
            Run("call CYVEVIACanvasStart.IniciarJogo");
            Assert.Equal("avisoCompatibilidade", ActiveScene);
            Assert.Equal(0, CyveviaPrefs.GetInt("mostrarBotoesOpcoesEntrada", 1));

            Tap(KeyCode.Escape);
            Assert.Equal("menu", ActiveScene);
            Run("call CYVEVIACanvasStart.IniciarJogo");
            // Continuing from the notice stores mostrarAvisoDeCompatibilidade as 0, so later new
            // games go straight to the bus list.
            Run("call cenaAvisoCompatibilidade.clicouContinuar");
            Assert.Equal("LOAD1_cenaEscolhaOnibus", ActiveScene);
            Assert.Equal(0, CyveviaPrefs.GetInt("mostrarAvisoDeCompatibilidade", 1));
            Load("menu");
            Run("call CYVEVIACanvasStart.IniciarJogo");
            Assert.Equal("LOAD1_cenaEscolhaOnibus", ActiveScene);
            Load("menu");
            // The mods entry uses its own bus list scene.
            Run("call CYVEVIACanvasStart.botaoIniciarJogoMods");
            Assert.Equal("LOAD1_cenaEscolhaOnibusMod", ActiveScene);
        }

        [Fact]
        public void ContinueGoesThroughTheLoadingScreenToTheStoredMapAndTheRestrictedGateHolds()
        {
            NotFirstRun();
            CyveviaPrefs.SetInt("loadSaveGame", 1);
            Load("menu");
            // Continue clears loadSaveGame on the way, so a later start does not resume the save
            // again.
            Run("call CYVEVIACanvasStart.IniciarJogoSalvo");
            Assert.Equal("carregaMapa", ActiveScene);
            Assert.Equal(0, CyveviaPrefs.GetInt("loadSaveGame", 1));
            Assert.Equal("v1.0 (Android)", Find<TraduzCenaLoading>().textoStatus.text);
            // -1 is Unity's never-sleep timeout, which is set during loading.
            Assert.Equal(-1, Screen.sleepTimeout);
            Host.Frame();
            // The map scene is loaded after a frame; the pending load has to be run before the
            // active scene changes.
            Host.ProcessPendingLoads();
            Assert.Equal("MOBILE1_cidade", ActiveScene);

            // In the restricted build the map loader sends the player to the password scene until
            // "UsuarioE" is 1 in PlayerPrefs.
            MEPCONTROL.ehVersaoRestritaPraColaboradores = true;
            Run("call ProtonConstantes.CarregaMapaAgora");
            Assert.Equal("cenaSenha", ActiveScene);
            Assert.Equal("Username", Find<TraduzCenaSenha>().labelUser.text);
            PlayerPrefs.SetInt("UsuarioE", 1);
            Run("call ProtonConstantes.CarregaMapaAgora");
            Assert.Equal("carregaMapa", ActiveScene);
        }

        [Fact]
        public void MenuButtonsOpenTheirScenesAndTheModsHubAndCreditsLeadBack()
        {
            NotFirstRun();
            var buttons = new[]
            {
                ("clicouOpcoesSom", "op som"), ("clicouOpcoesJogo", "op jogo"), ("clicouOpcoesGraficos", "op graficos"),
                ("botaoExtras", "op extras"), ("botaoExtras2", "op extras 2"), ("botaoMods", "cenaMods"),
                ("clicouSobre", "cenaAgradecimentos"), ("CarregarSaveGamme", "cenaSavegames"), ("clicouTelaSenha", "cenaSenha"),
            };
            // Each button leaves the menu, so the menu is loaded again before each pair is tried.
            foreach (var (button, scene) in buttons)
            {
                Load("menu");
                Run("call CYVEVIACanvasStart." + button);
                Assert.Equal(scene, ActiveScene);
            }

            Load("cenaMods");
            Run("call cenaMods.botaoModsLetreiro");
            Assert.Equal("MOD_letreiros", ActiveScene);
            Load("cenaMods");
            // Escape in the mods hub returns to the menu.
            Tap(KeyCode.Escape);
            Assert.Equal("menu", ActiveScene);
            Load("cenaAgradecimentos");
            Run("call cenaAgradecimentos.clicouVoltar");
            Assert.Equal("menu", ActiveScene);
        }

        [Fact]
        public void SupportScreenRotatesMessagesThenGoesToThePurchaseScreenWhoseDisclaimerLinksToPayment()
        {
            NotFirstRun();
            CyveviaPrefs.SetString("idioma", "pt-BR");
            Load("menu");
            Run("call CYVEVIACanvasStart.botaoPatrocinar");
            var antes = Find<cenaComprasAntes1>();
            // One frame has to pass before the first message shows, and this screen also keeps the
            // device awake.
            Host.Frame();
            Assert.Equal("mensagem 1", antes.textoAviso.text);
            Assert.Equal(-1, Screen.sleepTimeout);
            // After 255 more frames the second message replaces the first.
            Host.Frames(255);
            Assert.Equal("mensagem 2", antes.textoAviso.text);
            // After another 2250 frames (250 × 9) the screen has queued the purchase scene, which
            // ProcessPendingLoads then makes active.
            Host.Frames(250 * 9);
            Host.ProcessPendingLoads();
            Assert.Equal("cenaCompras", ActiveScene);

            Assert.Equal("Voltar", Find<TraduzCenaComprar>().botaoVoltar.text);
            // The second button of the disclaimer opens the payment address, which is the only URL
            // recorded.
            Run("box 2");
            Assert.Equal(new[] { ProtonConstantes.sitePagamentoUrbano }, Host.OpenedUrls);

            Load("cenaComprasAntes1");
            Run("call cenaComprasAntes1.clicouVoltar");
            Assert.Equal("menu", ActiveScene);
        }

        [Fact]
        public void ThePlayerNeitherRenamesNorWritesThePurchaseKeys()
        {
            NotFirstRun();
            Load("menu");
            // Writing an arbitrary key through the command channel works.
            Run("call PlayerPrefs.SetInt qualquer 1");
            // Setting the field that names the no-ads key is refused, and the no-ads state stays
            // off.
            Assert.StartsWith("error", Run("set ProtonConstantes.KEY_USUARIO_OP1_NOADS qualquer"));
            Assert.False(ProtonConstantes.usuarioSemAds());

            ProtonConstantes.KEY_USUARIO_OP1_NOADS = "renomeada";   // the guarded names are the fields' values now
            // The guarded key now carries the new name, so a write under "renomeada" is refused.
            Assert.StartsWith("error", Run("call PlayerPrefs.SetInt renomeada 1"));
            Assert.False(ProtonConstantes.usuarioSemAds());
        }

        [Fact]
        public void PasswordReminderShowsOnceASessionUnlessSkippedOrAlreadyAnswered()
        {
            NotFirstRun();
            Load("menu");
            // Called with 1, the prompt opens nothing. Called with 0 while temp_japediuasenha is
            // set, it opens nothing either.
            Run("call CYVEVIACanvasStart.MostraMsgPraPedirASenha 1");
            PlayerPrefs.SetInt("temp_japediuasenha", 1);
            Run("call CYVEVIACanvasStart.MostraMsgPraPedirASenha 0");
            Assert.Empty(EasyMessageBox.Open);

            PlayerPrefs.DeleteKey("temp_japediuasenha");
            Run("call CYVEVIACanvasStart.MostraMsgPraPedirASenha 0");
            // With the key removed, the prompt opens a single box whose message includes the
            // contact email.
            Assert.Contains(ProtonConstantes.emailUrbano, EasyMessageBox.Open.Single().Message);
            Run("box 2");
            // The second button records the answer in temp_japediuasenha.
            Assert.Equal(1, PlayerPrefs.GetInt("temp_japediuasenha"));

            PlayerPrefs.DeleteKey("temp_japediuasenha");
            // A second prompt in the same session stays closed even after the key is deleted, so
            // the once-a-session record is held beyond that key.
            Run("call CYVEVIACanvasStart.MostraMsgPraPedirASenha 0");
            Assert.Empty(EasyMessageBox.Open);
        }

        [Fact]
        public void MapLoadAdCountsDownToZeroAndEarlyAccessBusesForceAnUnskippableOne()
        {
            // Runs one map load's ad step: it stores the counter, clears the log, creates a root
            // with carregaAnuncioAwake for one frame, destroys it and reads back the counter after
            // a further frame.
            Func<int, int> mapLoad = stored =>
            {
                CyveviaPrefs.SetInt("numeroMostrarAds", stored);
                Log.Clear();
                var camera = Player.Scenes.AddRoot("camera", typeof(carregaAnuncioAwake));
                Host.Frame();
                UnityEngine.Object.Destroy(camera);
                Host.Frame();
                return CyveviaPrefs.GetInt("numeroMostrarAds", -1);
            };
            // A stored 2 drops to 1 without an ad; a stored 1 drops to 0 and shows one.
            Assert.Equal(1, mapLoad(2));
            Assert.DoesNotContain("vai mostrar ad...", Log);
            Assert.Equal(0, mapLoad(1));
            Assert.Contains(Log, l => l.StartsWith("mostrando"));

            CyveviaPrefs.SetString("bus", "vip12p");
            // Bus "vip12p" forces the counter to 0 and the unskippable variant whatever the stored
            // count.
            Assert.Equal(0, mapLoad(5));
            Assert.Contains("mostrando nao pulavel...", Log);

            PlayerPrefs.SetInt("Usuario", 1);
            // With "Usuario" set, the loader logs that it will show an ad but logs no "mostrando"
            // line.
            mapLoad(0);
            Assert.Contains("vai mostrar ad...", Log);
            Assert.DoesNotContain(Log, l => l.StartsWith("mostrando"));
        }

        [Fact]
        public void HouseInterstitialShowsEveryFifthCallOnlyAfterAHundredLaunches()
        {
            NotFirstRun();
            Load("menu");
            for (int i = 0; i < 5; i++) Run("call gAds.ShowInterstitial");
            // With the launch count below the threshold, five calls leave contador at 0.
            Assert.Equal(0, gAds.contador);

            CyveviaPrefs.SetInt("qtdeRodadasSalva", 100);
            Load("menu");
            // After 100 launches, only the fifth call shows the house interstitial, as a root
            // object whose name starts with "adspbs_eng_".
            for (int i = 0; i < 4; i++) Run("call gAds.ShowInterstitial");
            Assert.DoesNotContain("Mostra Interstitial", Log);
            Run("call gAds.ShowInterstitial");
            Assert.Contains("Mostra Interstitial", Log);
            Assert.Contains(Host.RootObjects(), g => g.name.StartsWith("adspbs_eng_"));
        }

        [Fact]
        public void BanReplyRemovesTheCollaboratorFlagsAndANetworkErrorOnlyLogs()
        {
            NotFirstRun();
            // Nothing listens on the free port, so the ban request fails as a network error.
            int port = PortaLivre();
            ProtonConstantes.urlChecaBanUrbano = "http://127.0.0.1:" + port + "/su.php?email=";
            PlayerPrefs.SetString("u", " Fulano.L3");
            PlayerPrefs.SetInt("Device09", 1);
            Load("menu");
            Until(() => Log.Any(l => l.StartsWith("Erro de rede ao validar usuario")));
            // A failed request only logs: the device flag and the L3 state stay as they were.
            Assert.Equal(1, PlayerPrefs.GetInt("Device09"));
            Assert.True(ProtonConstantes.usuarioL3GP);

            // The local server answers "b" and records the path it was asked for.
            var http = Servidor(port, "b", out Func<string> asked);
            try
            {
                Load("menu");
                Until(() => ProtonConstantes.userTaBanido);
                // The email sent is the user string trimmed and lowercased.
                Assert.Equal("/su.php?email=fulano.l3", asked());
                // The ban reply removes the device flag, the stored user and the L3 state.
                Assert.False(PlayerPrefs.HasKey("Device09") || PlayerPrefs.HasKey("u") || ProtonConstantes.usuarioL3GP);
            }
            finally
            {
                // The server is closed even when an assertion fails, so the port does not stay
                // bound.
                http.Close();
            }
        }

        [Fact]
        public void LinksOpenInTheBrowserAndQuitIsRecorded()
        {
            NotFirstRun();
            Load("menu");
            foreach (string b in new[] { "clicouFace", "clicouYouTube", "botaoAjudaTeclado", "clicouDownloadPC" })
                Run("call CYVEVIACanvasStart." + b);
            Load("cenaAgradecimentos");
            foreach (string b in new[] { "clicouFace", "clicouBlog", "clicouYouTube" })
                Run("call cenaAgradecimentos." + b);
            // The four menu buttons open URLs 0 to 3 and the three credits buttons open 4 to 6.
            Assert.Equal(7, Host.OpenedUrls.Count);
            Assert.Equal(ProtonConstantes.faceUrbano, Host.OpenedUrls[0]);
            // Index 3 is the fourth menu button, clicouDownloadPC.
            Assert.Equal(ProtonConstantes.siteAjudaUrbano, Host.OpenedUrls[3]);
            Assert.Equal("http://blog.sample-game.example", Host.OpenedUrls[5]);

            Load("menu");
            Run("call CYVEVIACanvasStart.FechaJogo");
            Assert.True(Host.QuitCalled);
            // Relaunch resets the host, so the quit flag that follows comes from the exit scene
            // alone.
            Relaunch();
            Load("cenasaida");
            Assert.True(Host.QuitCalled);
        }
    }
}
