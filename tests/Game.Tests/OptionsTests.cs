/*
 * Runs each options scene the same way. Prefs are stored first, the scene is loaded, and its
 * component is found so the values it loaded can be checked. Controls are then changed through Run
 * commands or directly, and the screen is left with Escape, a back call or a button. Afterwards
 * CyveviaPrefs is read to show what was written, and ActiveScene to show where the screen went.
 * The constructor's two settings hold for every test, and only the last test changes the
 * ehRodoviario static inside its body.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The option screens: each loads its keys, and back or Esc saves them and leaves.</summary>
    public class OptionsTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for each Fact, so this runs before every test. The last test
        /// sets the static ehRodoviario to true, and resetting it here keeps that value from
        /// reaching the other tests.
        /// </summary>
        public OptionsTests()
        {
            NotFirstRun();
            MEPCONTROL.ehRodoviario = false;
        }

        [Fact]
        public void SoundOptionsLoadTheirKeysAndEscSavesThemAndGoesToTheMenu()
        {
            // Only somCarros is stored. The other toggles load their defaults, which the asserts
            // show as on for opSomAmbiente and off for opSomPassMotorista.
            CyveviaPrefs.SetInt("somCarros", 0);
            Load("op som");
            var som = Find<cenaOpcoesSom>();
            Assert.False(som.opSomCarrosAI.isOn);
            Assert.True(som.opSomAmbiente.isOn);
            Assert.False(som.opSomPassMotorista.isOn);

            // The toggle is changed before Escape, so the checks below show that leaving saves the
            // screen's current values and not the ones it loaded.
            Run("set opSomPassMotorista/Toggle.isOn true");
            Tap(KeyCode.Escape);

            // Escape leads to build index 0; the test's name calls that scene the menu.
            Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            // The prefs are read after Relaunch, so the asserts check values that survive it.
            Relaunch();
            Assert.Equal(1, CyveviaPrefs.GetInt("somPassageirosComMotorista", 0));
            Assert.Equal(0, CyveviaPrefs.GetInt("somCarros", 1));
            // somArDoFreio is never set in this test, yet it reads 1 against a default of 0, so
            // saving writes keys for toggles nobody touched.
            Assert.Equal(1, CyveviaPrefs.GetInt("somArDoFreio", 0));
        }

        [Fact]
        public void SoundOptionsVoicesButtonSavesAndOpensVoices()
        {
            Load("op som");
            Run("set opSomAmbiente/Toggle.isOn false");
            Run("call cenaOpcoesSom.clicouOpcoesVozes");
            Assert.Equal("op vozes", ActiveScene);
            // Reading 0 against a default of 1 shows that clicouOpcoesVozes saved the switched-off
            // toggle as well as changing the scene.
            Assert.Equal(0, CyveviaPrefs.GetInt("somAmbiente", 1));
        }

        [Fact]
        public void LabelsAreEnglishOnlyForEnUs()
        {
            CyveviaPrefs.SetString("idioma", "en-US");
            Load("op som");
            // With "en-US" the back button's text is set to "Back".
            Assert.Equal("Back", Find<TraduzCenaOpSom>().btVoltar.text);

            CyveviaPrefs.SetString("idioma", "pt-BR");
            Load("op som");
            // The same screen loaded under "pt-BR" gets no English label, which checks the "only"
            // in the test's name against one other language.
            Assert.Equal("", Find<TraduzCenaOpSom>().btVoltar.text);
        }

        [Fact]
        public void VoiceSlidersLoadSaveResetAndEscGoesBackToSound()
        {
            // Only tmpVozesFreadas is stored; sliderDespedidas shows its default of 300 because no
            // key exists for it.
            CyveviaPrefs.SetFloat("tmpVozesFreadas", 42f);
            Load("op vozes");
            var vozes = Find<cenaOpcoesVozes>();
            Assert.Equal(42f, vozes.sliderFreadas.value);
            Assert.Equal(300f, vozes.sliderDespedidas.value);

            vozes.sliderSaudacoes.value = 7f;
            // Escape on this screen goes back to "op som", not to the menu as the other screens
            // do, and it saves the slider value on the way out.
            Tap(KeyCode.Escape);
            Assert.Equal("op som", ActiveScene);
            Assert.Equal(7f, CyveviaPrefs.GetFloat("tmpVozesSaudacoes", 0f));

            Load("op vozes");
            // clicouReset writes its defaults straight to prefs, with 20 for tmpVozesSaudacoes and
            // 10 for tmpVozesFreadas. These replace the 7 and 42 stored before, with no Escape
            // needed.
            Run("call cenaOpcoesVozes.clicouReset");
            Assert.Equal(20f, CyveviaPrefs.GetFloat("tmpVozesSaudacoes", 0f));
            Assert.Equal(10f, CyveviaPrefs.GetFloat("tmpVozesFreadas", 0f));
        }

        [Fact]
        public void GameOptionsLabelsFollowSlidersResetOnlyChangesTheScreenAndEscSaves()
        {
            CyveviaPrefs.SetInt("maxCars", 4);
            Load("op jogo");
            var jogo = Find<cenaOpcoesJogo>();
            // maxCars 4 loads into the slider, while sliderCarrosEst (90) and travaDasPortas (on)
            // show defaults because no key was set.
            Assert.Equal(4f, jogo.sliderCarros.value);
            Assert.Equal(90f, jogo.sliderCarrosEst.value);
            Assert.True(jogo.travaDasPortas.isOn);

            // Setting the passenger slider to 40 makes its label "40%" at once, and the car label
            // stays "4", so each label follows only its own slider.
            Run("set sliderPassageiros/Slider.value 40");
            Assert.Equal("40%", jogo.txtMaxPassageiros.text);
            Assert.Equal("4", jogo.txtMaxCarros.text);

            // ResetaOpcoes moves the sliders to their defaults (sliderCarros to 10) but leaves the
            // stored maxCars at 4 until the screen saves.
            Run("call cenaOpcoesJogo.ResetaOpcoes");
            Assert.Equal(10f, jogo.sliderCarros.value);
            Assert.Equal(4, CyveviaPrefs.GetInt("maxCars", 0));

            jogo.girarCameraComVolante.isOn = true;
            Tap(KeyCode.Escape);
            Assert.Equal("menu", ActiveScene);
            Assert.Equal(10, CyveviaPrefs.GetInt("maxCars", 0));
            // The parked-car percentage saves as 70, not the 90 loaded. Reset was the only change
            // made to it, so reset also moved sliderCarrosEst.
            Assert.Equal(70, CyveviaPrefs.GetInt("porcentagemCarrosEstacionados", 0));
            Assert.Equal(1, CyveviaPrefs.GetInt("girarCameraComVolante", 0));
        }

        [Fact]
        public void ExtrasStoreSkyColourInvertedAndForceTheLockedKeys()
        {
            // The stored values for tipoAmbiente and usarAmpBloom are not 0, so the 0 read after
            // saving shows the screen forced them.
            CyveviaPrefs.SetInt("graficosMaisSimples", 0);
            CyveviaPrefs.SetInt("tipoAmbiente", 2);
            CyveviaPrefs.SetInt("usarAmpBloom", 1);
            CyveviaPrefs.SetInt("configAICarros", 1);
            Load("op extras");
            var extras = Find<cenaOpcoesExtras>();
            // graficosMaisSimples stored as 0 loads this toggle on, the inverse of the stored
            // value.
            Assert.True(extras.usarCorAmbienteDoCeu.isOn);
            Assert.False(extras.dropAmbiente.interactable);

            extras.usarCorAmbienteDoCeu.isOn = false;
            Tap(KeyCode.Escape);
            Assert.Equal("menu", ActiveScene);
            // Turning the toggle off saves graficosMaisSimples as 1, inverted again.
            Assert.Equal(1, CyveviaPrefs.GetInt("graficosMaisSimples", 0));
            // A default of 9 cannot match a saved value by chance, so reading 0 proves the save
            // wrote the key.
            Assert.Equal(0, CyveviaPrefs.GetInt("tipoAmbiente", 9));
            Assert.Equal(0, CyveviaPrefs.GetInt("usarAmpBloom", 9));
            Assert.Equal(1, CyveviaPrefs.GetInt("configAICarros", 0));
        }

        [Fact]
        public void ExtrasListsAreTheTranslatorsAndTheAmbientTypeLocksTheNightLight()
        {
            CyveviaPrefs.SetInt("tiposPassageirosAUsar", 2);
            Load("op extras");
            var extras = Find<cenaOpcoesExtras>();
            // tiposPassageirosAUsar 2 selects the dropdown entry whose text is "Low poly".
            Assert.Equal("Low poly", extras.dropPassageiros.options[extras.dropPassageiros.value].text);
            Assert.Equal(3, extras.dropAmbiente.options.Count);
            Assert.True(extras.dropLuzNoturnaSimples.interactable);

            // Through the Run set, the change handler runs; ambient type 1 makes
            // dropLuzNoturnaSimples non-interactable.
            Run("set dropAmbiente/Dropdown.value 1");
            Assert.False(extras.dropLuzNoturnaSimples.interactable);
        }

        [Fact]
        public void CollisionWarningWaitsASecondAndItsDisableButtonTurnsCollisionOff()
        {
            Load("op extras");
            var extras = Find<cenaOpcoesExtras>();
            Run("set ativarColisao/Toggle.isOn true");
            // Turning collision on right after loading opens no message box.
            Assert.Empty(EasyMessageBox.Open);

            Run("set ativarColisao/Toggle.isOn false");
            // After 60 frames, turning collision on again shows the warning.
            Host.Frames(60);
            Run("set ativarColisao/Toggle.isOn true");
            Assert.Single(EasyMessageBox.Open);
            // "box 2" presses the box's second button, which turns collision back off and closes
            // the box.
            Run("box 2");
            Assert.False(extras.ativarColisao.isOn);
            Assert.Empty(EasyMessageBox.Open);
        }

        [Fact]
        public void GraphicsFallBackOnABadMaxFpsClampWaterAndKeepTheLockedOptionsOff()
        {
            CyveviaPrefs.SetInt("agua", 2);
            CyveviaPrefs.SetInt("usarAO", 1);
            CyveviaPrefs.SetInt("usarFog", 1);
            Load("op graficos");
            var graficos = Find<cenaOpcoesGraficos>();
            // agua stored as 2 is clamped to 1, the last index of its two options.
            Assert.Equal(1, graficos.agua.value);
            Assert.Equal(2, graficos.agua.options.Count);
            Assert.False(graficos.usarAmbientOcclusion.isOn);
            Assert.False(graficos.usarFog.interactable);

            // "sixty" cannot be read as a number, so the saved maxFPS falls back to 30. The water
            // value 3 is clamped and saved as 1, like the loaded 2.
            graficos.maxFPS.text = "sixty";
            graficos.agua.value = 3;
            Run("set sliderDistancia/Slider.value 400");
            Assert.Equal("400m", graficos.txtDistancia.text);
            Tap(KeyCode.Escape);
            Assert.Equal("menu", ActiveScene);
            Assert.Equal(30, CyveviaPrefs.GetInt("maxFPS", 0));
            Assert.Equal(1, CyveviaPrefs.GetInt("agua", 0));
            // usarAO and usarFog were stored as 1 and save as 0, so these options stay off
            // whatever was stored.
            Assert.Equal(0, CyveviaPrefs.GetInt("usarAO", 9));
            Assert.Equal(0, CyveviaPrefs.GetInt("usarFog", 9));
            Assert.Equal(400, CyveviaPrefs.GetInt("distanciaVisivel", 0));
        }

        [Fact]
        public void GraphicsWarningsOfferToDisableTheOption()
        {
            Load("op graficos");
            var graficos = Find<cenaOpcoesGraficos>();
            // The 60 frames come before any toggle. The extras test shows that a toggle right
            // after loading opens no warning.
            Host.Frames(60);
            Run("set otimizadorXFrame/Toggle.isOn true");
            // The second button of the warning turns otimizadorXFrame off again.
            Run("box 2");
            Assert.False(graficos.otimizadorXFrame.isOn);

            Run("set usarAmbientOcclusion/Toggle.isOn true");
            Assert.Single(EasyMessageBox.Open);
            // The first button keeps the option, so ambient occlusion set by hand stays on.
            // Ambient occlusion loaded from prefs was forced off in the test above.
            Run("box 1");
            Assert.True(graficos.usarAmbientOcclusion.isOn);
        }

        [Fact]
        public void Extras2SavesOnEscAndForcesTheAutomaticOnTheRoadVariant()
        {
            CyveviaPrefs.SetInt("usarVPPAutomatico", 0);
            CyveviaPrefs.SetFloat("multiplicadorFreioVolante", 1.5f);
            Load("op extras 2");
            var extras2 = Find<cenaOpcoesExtras2>();
            // usarVPPAutomatico stored as 0 loads the toggle off while ehRodoviario is false, and
            // the brake multiplier loads as 1.5.
            Assert.False(extras2.tgUsarNovoAutomatico.isOn);
            Assert.Equal(1.5f, extras2.sliderMultiplicadorFreio.value);

            extras2.tgABS.isOn = false;
            Tap(KeyCode.Escape);
            Assert.Equal("menu", ActiveScene);
            // Escape saves ABS off as 0 and keeps usarVPPAutomatico at 0.
            Assert.Equal(0, CyveviaPrefs.GetInt("usarABS", 1));
            Assert.Equal(0, CyveviaPrefs.GetInt("usarVPPAutomatico", 1));

            MEPCONTROL.ehRodoviario = true;
            Load("op extras 2");
            // With ehRodoviario true, the toggle loads on even though the key still holds 0.
            Assert.True(Find<cenaOpcoesExtras2>().tgUsarNovoAutomatico.isOn);
            Run("call cenaOpcoesExtras2.clicouVoltar");
            // clicouVoltar saves the forced value, so the key becomes 1.
            Assert.Equal(1, CyveviaPrefs.GetInt("usarVPPAutomatico", 0));
        }
    }
}
