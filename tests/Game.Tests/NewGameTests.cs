/*
 * Walks the screens of a new game from the bus list to the map loader, plus save games and the
 * sign editor. Each fact stores the preferences a screen reads, loads it, drives it with keys or
 * named calls, and checks which scene comes next and which keys it saved. The helpers Png and
 * Write put real files under the data folder, where the skin, mod, save-game and gallery code
 * reads them.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The screens between the main menu and the map: bus, skin, map, route, save games, signs.</summary>
    public class NewGameTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so this setup runs before every one of them.
        /// </summary>
        public NewGameTests()
        {
            NotFirstRun();
            // Gallery imports read from Data/gallery, which is where Png("gallery/...") puts its
            // images.
            OpenGalleryPlugin.pastaGaleria = Path.Combine(Data, "gallery");
        }

        /// <summary>A small real PNG of the given width, made as the game would encode one.</summary>
        string Png(string relative, int width)
        {
            string path = Path.Combine(Data, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The width is the only thing that tells images apart in the facts; the height is
            // always 1.
            File.WriteAllBytes(path, new Texture2D(width, 1).EncodeToPNG());
            return path;
        }

        string Write(string relative, string text)
        {
            string path = Path.Combine(Data, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void StockBusWrapsSavesTheBusAndTogglesAndGoesToTheSkinScreenOfTheChosenKind()
        {
            CyveviaPrefs.SetInt("usarEmbreagem", 1);
            Load("LOAD1_cenaEscolhaOnibus");
            var bus = Find<cenaEscolhaOnibus>();
            Assert.Equal("pbc", bus.textoDaListaBus.text);
            // The clutch toggle starts off even though usarEmbreagem is stored as 1, and saving
            // then writes 0.
            Assert.False(bus.usarEmbreagem.isOn);
            Assert.True(bus.avisosBusoesBloqueados[0].activeSelf);
            Assert.Equal("Collector", Find<TraduzCenaBus>().usarCobrador.text);

            // From the first bus, the left arrow wraps around to the last one, Mi2M.
            Tap(KeyCode.LeftArrow);
            Assert.Equal("Mi2M", bus.textoDaListaBus.text);
            Run("set usarCobrador/Toggle.isOn true");
            Tap(KeyCode.Return);
            Assert.Equal("LOAD2_cenaEscolhaSkin", ActiveScene);
            Assert.Equal("Mi2M", CyveviaPrefs.GetString("bus", ""));
            Assert.Equal(1, CyveviaPrefs.GetInt("usarCobrador", 0));
            Assert.Equal(0, CyveviaPrefs.GetInt("usarEmbreagem", 1));
            // Saving the bus also turns otimizarF1 on.
            Assert.Equal(1, CyveviaPrefs.GetInt("otimizarF1", 0));

            // With usarSkinEmbutida at 0 the bus screen goes to the folder skin screen, and it
            // reopens on the bus saved before.
            CyveviaPrefs.SetInt("usarSkinEmbutida", 0);
            Load("LOAD1_cenaEscolhaOnibus");
            Assert.Equal("Mi2M", Find<cenaEscolhaOnibus>().textoDaListaBus.text);
            Run("call cenaEscolhaOnibus.SalvaOnibusEVaiPraSkin");
            Assert.Equal("LOAD2_cenaEscolhaSkinPasta", ActiveScene);
            Tap(KeyCode.Escape);
            // The first Escape returns to the bus list and the second to the menu.
            Tap(KeyCode.Escape);
            Assert.Equal("menu", ActiveScene);
        }

        [Fact]
        public void BusListFollowsTheVariantAndTheLockedNoticesTheAccessLevel()
        {
            // The statics set here are put back by GameTest before the next test.
            MEPCONTROL.ehVersaoLite = true;
            Load("LOAD1_cenaEscolhaOnibus");
            // The lite build offers 2 buses and hides the locked-bus notice.
            Assert.Equal(2, Find<cenaEscolhaOnibus>().listaEscolhaBus.options.Count);
            Assert.False(Find<cenaEscolhaOnibus>().avisosBusoesBloqueados[0].activeSelf);

            MEPCONTROL.ehVersaoLite = false;
            MEPCONTROL.ehRodoviario = true;
            ProtonConstantes.usuarioL3GP = true;
            Load("LOAD1_cenaEscolhaOnibus");
            Assert.Equal("bus do rodoviario", Find<cenaEscolhaOnibus>().textoDaListaBus.text);
            // With the L3 access level set, the notice stays hidden in the other build as well.
            Assert.False(Find<cenaEscolhaOnibus>().avisosBusoesBloqueados[0].activeSelf);
        }

        [Fact]
        public void BuiltInSkinIsSavedAndLeadsToTheMapAndABusWithoutSkinsListsNone()
        {
            CyveviaPrefs.SetString("bus", "pbc");
            Load("LOAD2_cenaEscolhaSkin");
            var skin = Find<cenaEscolhaSkin>();
            Assert.Equal("ARITransAzul", skin.textoNomeSkin.text);
            // Right arrow moves from the first skin to ARITransVinho, and Return saves it with
            // usarSkinEmbutida at 1.
            Tap(KeyCode.RightArrow);
            Tap(KeyCode.Return);
            Assert.Equal("LOAD3_cenaEscolhaMapa", ActiveScene);
            Assert.Equal("ARITransVinho", CyveviaPrefs.GetString("skin", ""));
            Assert.Equal(1, CyveviaPrefs.GetInt("usarSkinEmbutida", 0));

            CyveviaPrefs.SetString("bus", "JPickup");
            Load("LOAD2_cenaEscolhaSkin");
            // A bus without built-in skins leaves the list empty instead of failing.
            Assert.Empty(Find<cenaEscolhaSkin>().listaEscolhaSkin.options);
        }

        [Fact]
        public void FolderSkinListsPreviewsImportsFromTheGalleryAndIsSaved()
        {
            CyveviaPrefs.SetString("bus", "t14");
            Load("LOAD2_cenaEscolhaSkinPasta");
            var pasta = Find<cenaEscolhaSkinPasta>();
            // Opening the screen creates the bus's skin folder even though it is empty.
            Assert.True(Directory.Exists(Path.Combine(Data, "skins", "t14")));
            Assert.Empty(pasta.listaEscolhaSkin.options);

            Png("skins/t14/azul.png", 4);
            Write("skins/t14/b.jpg", "not an image");
            Run("call cenaEscolhaSkinPasta.clicouAtualizaSkinsDaPasta");
            // b.jpg comes first; its bytes are not an image, and the preview is left 1 pixel wide.
            Assert.Equal("b.jpg", pasta.textoNomeSkin.text);
            Assert.Equal(1, pasta.imgSkin.texture.width);
            Tap(KeyCode.RightArrow);
            // The arrow moves to azul.png, whose preview shows its width of 4.
            Assert.Equal(4, pasta.imgSkin.texture.width);

            Png("gallery/foto.png", 3);
            Run("call cenaEscolhaSkinPasta.clicouPegarDaGaleria");
            // The gallery photo is copied into the skin folder as a third entry and selected.
            Assert.Equal(3, pasta.listaEscolhaSkin.options.Count);
            Assert.Equal(3, pasta.imgSkin.texture.width);
            string importada = pasta.textoNomeSkin.text;
            // The copy gets an 8-digit, dash, 6-digit name ending in .png.
            Assert.Matches(@"^\d{8}-\d{6}\.png$", importada);

            Tap(KeyCode.Return);
            Assert.Equal("LOAD3_cenaEscolhaMapa", ActiveScene);
            Assert.Equal(importada, CyveviaPrefs.GetString("skinDaPasta", ""));
            Assert.Equal(0, CyveviaPrefs.GetInt("usarSkinEmbutida", 1));
        }

        [Fact]
        public void ModBusListsTheIniFilesAndSavesTheChoiceAndToggles()
        {
            Write("mods/buses/meubus.ini", "[config]\nbaseDir=meubus\n");
            Load("LOAD1_cenaEscolhaOnibusMod");
            Assert.Equal("meubus.ini", Find<cenaEscolhaOnibusMod>().textoNomeBus.text);
            Run("set carregarConsoleDebug/Toggle.isOn true");
            Tap(KeyCode.Return);
            Assert.Equal("LOAD2_cenaEscolhaSkinMod", ActiveScene);
            Assert.Equal("meubus.ini", CyveviaPrefs.GetString("onibusDaPasta", ""));
            // Choosing a mod bus stores it as a mod selection with usarModBus 1.
            Assert.Equal(1, CyveviaPrefs.GetInt("usarModBus", 0));
            Assert.Equal(1, CyveviaPrefs.GetInt("carregarConsoleDebug", 0));
        }

        [Fact]
        public void ModSkinComesFromTheFolderTheModIniNames()
        {
            var ini = new INIParser();
            ini.Open(Write("mods/buses/meubus.ini", ""));
            ini.WriteValue("config", "baseDir", "meubus");
            ini.WriteValue("folders", "skins", "pinturas");
            // INIParser writes the config and folder keys that the skin screen reads to find the
            // skin folder.
            ini.Close();
            Write("mods/buses/meubus/pinturas/verde.txt", "");
            CyveviaPrefs.SetString("onibusDaPasta", "meubus.ini");

            Load("LOAD2_cenaEscolhaSkinMod");
            Assert.EndsWith("/mods/buses/meubus/pinturas/", Find<cenaEscolhaSkinPastaMod>().txtPasta.text);
            Tap(KeyCode.Return);
            Assert.Equal("LOAD3_cenaEscolhaMapa", ActiveScene);
            Assert.Equal("verde.txt", CyveviaPrefs.GetString("skinDoMod", ""));
        }

        [Fact]
        public void MapIsSavedWithItsTogglesAndEscGoesBackToTheSkinScreenOfTheBusKind()
        {
            Load("LOAD3_cenaEscolhaMapa");
            var mapa = Find<cenaEscolhaMapa>();
            Assert.Equal("Aricanduva", mapa.txtEscolhaMapa.text);
            Assert.False(mapa.usarSkinsPersonalizadas.interactable);
            mapa.usarSkinsDoMapa.isOn = true;
            // The custom-skin toggle is only interactable while usarSkinsDoMapa is on.
            Assert.True(mapa.usarSkinsPersonalizadas.interactable);

            Tap(KeyCode.RightArrow);
            Tap(KeyCode.Return);
            Assert.Equal("LOAD4_cenaEscolhaLinha", ActiveScene);
            Assert.Equal("Polo Industrial", CyveviaPrefs.GetString("mapa", ""));
            Assert.Equal(1, CyveviaPrefs.GetInt("usarSkinsDoMapa", 0));
            // The extras toggle is saved as 0 because it was left untouched.
            Assert.Equal(0, CyveviaPrefs.GetInt("usarDetalhesExtras1", 1));

            Load("LOAD3_cenaEscolhaMapa");
            Tap(KeyCode.Escape);
            Assert.Equal("LOAD2_cenaEscolhaSkin", ActiveScene);
            CyveviaPrefs.SetInt("usarModBus", 1);
            Load("LOAD3_cenaEscolhaMapa");
            // With usarModBus set, Escape returns to the mod skin screen instead of the built-in
            // one.
            Tap(KeyCode.Escape);
            Assert.Equal("LOAD2_cenaEscolhaSkinMod", ActiveScene);
        }

        [Fact]
        public void RouteIsSavedWithItsStartTileAndTheMapLoads()
        {
            CyveviaPrefs.SetString("mapa", "Aricanduva");
            Load("LOAD4_cenaEscolhaLinha");
            var linha = Find<cenaEscolhaLinha>();
            Assert.Equal("101C-10 TP", linha.textoLinhaEscolhida.text);
            Run("set listaEscolhaLinha/Dropdown.value 2");
            Tap(KeyCode.Return);
            Assert.Equal("carregaMapa", ActiveScene);
            Assert.Equal("1022-10 TP", CyveviaPrefs.GetString("entrypoint", ""));
            // The route saves its start tile together with the entry point.
            Assert.Equal("-1x0", CyveviaPrefs.GetString("tileQueTemOEntryPoint", ""));
        }

        [Fact]
        public void SaveGameSlotSetsTheMapAndLaunchesIt()
        {
            var ini = new INIParser();
            ini.Open(Write("savegames/2.txt", ""));
            ini.WriteValue("savegame", "mapa", "Longeee");
            ini.WriteValue("savegame", "entrypoint", "1");
            ini.Close();

            Load("cenaSavegames");
            // Slot 2 reads savegames/2.txt and takes its map into the preferences before loading
            // the map.
            Run("call cenaCarregaSavegames.CarregaSavegame 2");
            Assert.Equal("carregaMapa", ActiveScene);
            Assert.Equal("Longeee", CyveviaPrefs.GetString("mapa", ""));
            Assert.Equal(1, CyveviaPrefs.GetInt("loadSaveGame", 0));
            Assert.Equal("2.txt", CyveviaPrefs.GetString("arqSaveGame", ""));
        }

        [Fact]
        public void SignEditorLoadsFillsFromTheGallerySavesFilledSlotsAndGoesBack()
        {
            Png("dest/3/1.png", 5);
            Load("MOD_letreiros");
            var letreiro = Find<cenaModLetreiro>();
            Assert.EndsWith("/dest/", letreiro.txtPastaMods.text);
            // The previews come from dest/3: slot 1 has an image and slot 2 has none.
            Run("call cenaModLetreiro.AvancaLista 2");   // "1" -> "3"
            Assert.Equal(5, letreiro.img1.texture.width);
            Assert.Null(letreiro.img2.texture);

            Run("call cenaModLetreiro.AvancaLista 1");   // "4", a new sign: nothing in its slots
            Assert.Null(letreiro.img1.texture);
            Png("gallery/placa.png", 7);
            Run("call cenaModLetreiro.clicouBuscarImagem3");
            Assert.Equal(7, letreiro.img3.texture.width);
            Run("call cenaModLetreiro.SalvaImagensNaPasta");
            // Saving writes only the slots that hold an image, here just 3.png.
            string[] salvos = Array.ConvertAll(Directory.GetFiles(Path.Combine(Data, "dest", "4")), Path.GetFileName);
            Assert.Equal(new[] { "3.png" }, salvos);
            var t = new Texture2D(1, 1);
            // The saved file is a valid image of the imported width 7.
            Assert.True(t.LoadImage(File.ReadAllBytes(Path.Combine(Data, "dest", "4", "3.png"))));
            Assert.Equal(7, t.width);

            Run("call cenaModLetreiro.AvancaLista 9");   // past id 10: the list stops at its last sign
            Assert.Equal("10", letreiro.listaEscolhaLetreiro.captionText.text);
            Run("call cenaModLetreiro.AvancaLista -10");
            // Going below the first sign stops at index 0.
            Assert.Equal(0, letreiro.listaEscolhaLetreiro.value);

            Tap(KeyCode.Escape);
            Assert.Equal("cenaMods", ActiveScene);
        }

        [Fact]
        public void MissingModOrSaveGameAndTheRestrictedGateKeepThePlayerOffTheMap()
        {
            CyveviaPrefs.SetString("onibusDaPasta", "sumiu.ini");
            Load("LOAD2_cenaEscolhaSkinMod");
            // A mod ini that no longer exists sends the skin mod screen back to the menu.
            Assert.Equal("menu", ActiveScene);
            Assert.Contains(Log, l => l.Contains("Mod inexistente!"));

            Write("savegames/5.txt", "[savegame]\nentrypoint=1\n");
            Load("cenaSavegames");
            Run("call cenaCarregaSavegames.CarregaSavegame 5");
            // Slot 5 has no map and slot 6 has no file; neither loads the map or sets
            // loadSaveGame.
            Run("call cenaCarregaSavegames.CarregaSavegame 6");
            Assert.Equal("cenaSavegames", ActiveScene);
            Assert.Equal(0, CyveviaPrefs.GetInt("loadSaveGame", 0));
            Assert.Contains(Log, l => l.Contains("Savegame inexistente"));

            // In the restricted build the route screen goes to the password scene instead of the
            // map.
            MEPCONTROL.ehVersaoRestritaPraColaboradores = true;
            Load("LOAD4_cenaEscolhaLinha");
            Tap(KeyCode.Return);
            Assert.Equal("cenaSenha", ActiveScene);
        }
    }
}
