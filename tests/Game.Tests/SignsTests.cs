/*
 * Builds a bus root named "pbc" that carries the sign script, with child MeshRenderers for the
 * digital and fabric signs. Textures are registered as Resources or written as PNG files under
 * Data, TrocaItinerarioAutomatico is sent, and frames are counted to see which texture each
 * renderer shows. Dots draws text on a throwaway DotMatrix for one frame and returns its display
 * model string, so each expected dot pattern comes from the same library as the display under
 * test. Static MEPCONTROL flags such as ehCameraInterna are set inside try/finally, so a failed
 * assert does not leave them set for later tests.
 */
using System;
using System.IO;
using Cyvevia;
using Leguar.DotMatrix;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bus's destination signs (TrocaItinerario, TrocaItinerarioOld) and the dot-matrix displays.</summary>
    public class SignsTests : GameTest
    {
        // The bus root as a bus scene has it, with a digital sign and a fabric sign.
        static TrocaItinerario Bus()
        {
            // Each call adds a new root. The digital sign is the single "TDE1" renderer, and the
            // fabric sign is used whole through the single "lona" renderer.
            GameObject bus = Player.Scenes.AddRoot("pbc", typeof(TrocaItinerario));
            var sign = bus.GetComponent<TrocaItinerario>();
            sign.meshsLetreiros = new[] { Part(bus, "TDE1") };
            sign.usarLetreiroLonaInteiro = true;
            sign.meshsLetreirosLonasInteiros = new[] { Part(bus, "lona") };
            return sign;
        }

        static Renderer Part(GameObject bus, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(bus.transform, false);
            return go.AddComponent<MeshRenderer>();
        }

        // The route's built-in sign images, as the game ships them in Resources.
        static Texture2D[] Embutidas(params string[] nomes)
        {
            // mapa and entrypoint must match the path the resources go under:
            // imgsLetreiros/Matagal/100-01/<name>.
            CyveviaPrefs.SetString("mapa", "Matagal");
            CyveviaPrefs.SetString("entrypoint", "100-01");
            var imgs = new Texture2D[nomes.Length];
            for (int i = 0; i < nomes.Length; i++)
            {
                // Each texture is i+2 pixels wide, so "1", "2", "3" and "lona" are 2, 3, 4 and 5
                // wide. The array keeps the order of the names, so tests index it by position.
                Host.RegisterResource("imgsLetreiros/Matagal/100-01/" + nomes[i], imgs[i] = new Texture2D(i + 2, 1));
            }
            return imgs;
        }

        // The dots a display shows for the text (one frame on a display of the same size).
        static string Dots(string text)
        {
            // The sample matrix keeps its default size, so the comparison holds only for displays
            // of that same size.
            var matrix = new GameObject("amostra").AddComponent<DotMatrix>();
            matrix.GetController().AddCommand(new TextCommand(text));
            Host.Frame();
            UnityEngine.Object.Destroy(matrix.gameObject);
            return matrix.GetDisplayModel().ToString();
        }

        [Fact]
        public void BuiltInSignLoadsTheRouteImagesCyclesThemAndFollowsBusPower()
        {
            Texture2D[] imgs = Embutidas("1", "2", "3", "lona");
            TrocaItinerario sign = Bus();
            sign.SendMessage("TrocaItinerarioAutomatico");
            Renderer digital = sign.meshsLetreiros[0], lona = sign.meshsLetreirosLonasInteiros[0];
            // The fabric sign gets the "lona" image as soon as the message is handled, with no
            // frames run.
            Assert.Same(imgs[3], lona.material.mainTexture);

            Host.Frames(120);
            // 120 frames in, the digital sign has moved from the first image to the second.
            Assert.Same(imgs[1], digital.material.mainTexture);
            Host.Frames(117);
            // 117 more frames (237 in all) bring the third image.
            Assert.Same(imgs[2], digital.material.mainTexture);
            MEPCONTROL.ehCameraInterna = true;
            try
            {
                Host.Frames(117);
                // While ehCameraInterna is true, 117 more frames leave the third image shown, so
                // the cycle does not advance.
                Assert.Same(imgs[2], digital.material.mainTexture);
            }
            finally
            {
                MEPCONTROL.ehCameraInterna = false;
            }
            Host.Frame();
            // One frame after the flag clears, the overdue step happens and the cycle wraps from
            // the third image to the first.
            Assert.Same(imgs[0], digital.material.mainTexture);

            sign.LigaDesligaLetreiros(false);
            Assert.False(digital.enabled);
            // Turning the signs off disables the digital renderer and puts the fabric material on
            // "Diffuse". Turning them on restores the renderer and "Self-Illumin/Diffuse".
            Assert.Equal("Diffuse", lona.material.shader.name);
            sign.LigaDesligaLetreiros(true);
            Assert.True(digital.enabled);
            Assert.Equal("Self-Illumin/Diffuse", lona.material.shader.name);
        }

        [Fact]
        public void CustomSignReadsThePngsOfItsFolderAndABadOrMissingFileLeavesTheFrameBlank()
        {
            // The sign number 5 stored in letreiro picks the folder dest/5 under Data.
            string pasta = Path.Combine(Data, "dest", "5");
            Directory.CreateDirectory(pasta);
            File.WriteAllBytes(Path.Combine(pasta, "1.png"), new Texture2D(4, 2).EncodeToPNG());
            // A text file with a .png name is given for the second frame, so it cannot be read as
            // an image.
            File.WriteAllText(Path.Combine(pasta, "2.png"), "not a png");
            File.WriteAllBytes(Path.Combine(pasta, "3.png"), new Texture2D(3, 1).EncodeToPNG());
            File.WriteAllBytes(Path.Combine(pasta, "lona.png"), new Texture2D(6, 2).EncodeToPNG());
            CyveviaPrefs.SetInt("letreiro", 5);
            TrocaItinerario sign = Bus();
            sign.SendMessage("TrocaItinerarioAutomatico");
            // Widths 4, 1 and 3: the unreadable file leaves the second frame as a texture 1 pixel
            // wide, and the good files keep their sizes.
            Assert.Equal(new[] { 4, 1, 3 }, new[] { sign.letreiroDigitalFase1.width, sign.letreiroDigitalFase2.width, sign.letreiroDigitalFase3.width });
            Assert.Equal(6, sign.meshsLetreirosLonasInteiros[0].material.mainTexture.width);
            Host.Frames(120);
            // The cycle still reaches the second frame and shows that texture.
            Assert.Same(sign.letreiroDigitalFase2, sign.meshsLetreiros[0].material.mainTexture);

            // Another sign with no folder: the images of the last one are freed, none replaces them.
            CyveviaPrefs.SetInt("letreiro", 6);
            sign.SendMessage("TrocaItinerarioAutomatico");
            // One frame is run before the check, and Unity's == null also matches destroyed
            // objects, so freed textures count as null here.
            Host.Frame();
            Assert.True(sign.letreiroDigitalFase1 == null && sign.letreiroLonaUnificado == null);
        }

        [Fact]
        public void OldSignFallsBackToTheBuiltInSignAndHomeEndStepThroughItsList()
        {
            Texture2D[] imgs = Embutidas("1", "2", "3");
            // The stored letreiro 7 makes the script fall back to the built-in sign, which it
            // records by storing -1.
            CyveviaPrefs.SetInt("letreiro", 7);
            GameObject bus = Player.Scenes.AddRoot("pbc", typeof(TrocaItinerarioOld));
            var sign = bus.GetComponent<TrocaItinerarioOld>();
            var outro = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
            sign.destinosLetreiro = new[]
            {
                new TrocaItinerarioOld.DestinoLetreiro { texturasLetreiro = new Texture[3] },
                new TrocaItinerarioOld.DestinoLetreiro { texturasLetreiro = outro },
            };
            Renderer digital = Part(bus, "TDE1");
            sign.meshsLetreiros = new[] { digital };

            sign.SendMessage("TrocaItinerarioAutomatico");
            Assert.Equal(-1, CyveviaPrefs.GetInt("letreiro", 0));
            // The first entry's three empty slots are filled with the built-in images in the order
            // they were registered.
            Assert.Equal(imgs, sign.destinosLetreiro[0].texturasLetreiro);

            // The list has two entries: Home moves the selection to the second, and End moves it
            // back to the first.
            Tap(KeyCode.Home);
            Host.Frames(117);
            Assert.Same(outro[1], digital.material.mainTexture);
            Tap(KeyCode.End);
            Host.Frames(117);
            // After End and 117 frames, the first entry shows its third built-in image.
            Assert.Same(imgs[2], digital.material.mainTexture);
        }

        [Fact]
        public void AirConditioningDisplayShowsCabinTemperatureTargetOrFanLevel()
        {
            var bus = new GameObject("pbc");
            // Components added to an inactive object get no Awake until it is activated, so the
            // controls script stays idle while fields are set.
            bus.SetActive(false);
            var ctrl = bus.AddComponent<CYVEVIAControlesBus>();
            var tela = new GameObject("telaAr");
            var painel = new GameObject("painelAr");
            painel.SetActive(false);
            var ar = painel.AddComponent<CyveviaDotMatrix>();
            ar.scriptCtrlsBus = ctrl;
            ar.scriptMatrixAr = tela.AddComponent<DotMatrix>();
            ar.objMatrixAr = tela;
            // The panel is activated only after its fields are set, so the display script's Awake
            // sees them.
            painel.SetActive(true);
            ctrl.arCondicionadoLigado = true;
            ctrl.temperaturaInterna = 21.7f;
            ctrl.temperaturaAlvo = 18;
            ctrl.arCondicionadoNivelVentilador = 2;
            MEPCONTROL.ehCameraInterna = true;
            try
            {
                Host.Frames(2);
                // A cabin temperature of 21.7 is shown as "21", the whole part and not rounded up.
                // Each state gets two frames to redraw.
                Assert.Equal(Dots("21"), Run("call telaAr/DotMatrix.GetDisplayModel"));
                ctrl.arCondicionadoTelaMostraAlvo = true;
                Host.Frames(2);
                Assert.Equal(Dots("18"), ar.scriptMatrixAr.GetDisplayModel().ToString());
                ctrl.arCondicionadoTelaMostraAlvo = false;
                ctrl.arCondicionadoTelaMostraVelocidade = true;
                Host.Frames(2);
                // The fan level 2 is shown as "u2", and level 1 below as "u1".
                Assert.Equal(Dots("u2"), ar.scriptMatrixAr.GetDisplayModel().ToString());
                ctrl.arCondicionadoNivelVentilador = 1;
                Host.Frames(2);
                Assert.Equal(Dots("u1"), ar.scriptMatrixAr.GetDisplayModel().ToString());

                ctrl.arCondicionadoLigado = false;
                Host.Frame();
                // Switching the air conditioning off deactivates the display object within one
                // frame.
                Assert.False(tela.activeSelf);
            }
            finally
            {
                MEPCONTROL.ehCameraInterna = false;
            }

            // Without its display the script removes itself.
            var semTela = new GameObject("semTela").AddComponent<CyveviaDotMatrix>();
            // A CyveviaDotMatrix with none of its fields set destroys itself after one frame and
            // writes the logged line checked below.
            Host.Frame();
            Assert.True(semTela == null);
            Assert.Contains("Bugou o GetController da matrix do ar condicionado!", Log);
        }

        [Fact]
        public void StreetClocksAlternateTheTimeAndTheOutsideTemperature()
        {
            NotFirstRun();
            Load("MOBILE1_cidade");
            var relogio = new GameObject("relogio");
            relogio.tag = "RelogiosDeRua";
            var matrix = relogio.AddComponent<DotMatrix>();

            // The time is read before and after the 60 frames because the minute may turn over in
            // between. The hour is not padded and the minute has two digits.
            string antes = DateTime.Now.Hour + ":" + DateTime.Now.Minute.ToString("00");
            Host.Frames(60);
            string depois = DateTime.Now.Hour + ":" + DateTime.Now.Minute.ToString("00");
            string hora = matrix.GetDisplayModel().ToString();
            Assert.Contains(hora, new[] { Dots(antes), Dots(depois) });

            Host.Frames(150);
            // After 210 frames in all, the clock shows the whole part of temperaturaExterna
            // followed by " C".
            Assert.Equal(Dots((int)MEPCONTROL.temperaturaExterna + " C"), matrix.GetDisplayModel().ToString());
        }
    }
}
