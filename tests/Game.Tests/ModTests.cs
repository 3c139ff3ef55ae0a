/*
 * Writes small mod files under the data folders and checks the mod loaders against them. A mod bus
 * described by an ini, models, physics and a skin is built in a map, reloaded, checked against a
 * local ban server and shown missing files. An older numbered mod folder is built at a moved entry
 * point, and a map mod tile is built from a .3ds file made by Modelo3ds. Facts that change statics
 * or start a server reset them in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mod buses (CarregaModBusV1 with ModBanV1, the older CarregaBusao) and the mod map (GerenciaModMapa1).</summary>
    public class ModTests : GameTest
    {
        /// <summary>
        /// A single-triangle OBJ: three vertices and one face, so every model read from it has
        /// exactly 3 vertices.
        /// </summary>
        const string Triangulo = "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n";

        /// <summary>A mod bus as the mod screens read it: buses/meubus.ini, its folder with the models, physics and a skin.</summary>
        static void CriaModBus()
        {
            // The bus ini names "meubus" as its base folder and "pinturas" as its skin folder, so
            // all model and skin files go under that path.
            string pasta = ProtonPaths.pastaModsBuses + "meubus/";
            Directory.CreateDirectory(pasta + "pinturas");
            File.WriteAllText(ProtonPaths.pastaModsBuses + "meubus.ini", "[config]\nbaseDir=meubus\n[folders]\nskins=pinturas\n");
            // The front-left wheel gets its own model and a centre of (-1, 0.5, 3).
            File.WriteAllText(pasta + "_models.ini", "modelBase=corpo.obj\nmodelWheelFL=roda.obj\nmodelWheelFL_centerPosX=-1\nmodelWheelFL_centerPosY=0.5\nmodelWheelFL_centerPosZ=3\n");
            File.WriteAllText(pasta + "_physics.ini", "rigidbody_mass=9000\n");
            File.WriteAllText(pasta + "corpo.obj", Triangulo);
            File.WriteAllText(pasta + "roda.obj", Triangulo);
            // The 4 × 2 texture makes the loaded skin recognisable by its width of 4.
            File.WriteAllBytes(pasta + "pinturas/azul.png", new Texture2D(4, 2).EncodeToPNG());
            // The skin text file points modelBase at the PNG beside it.
            File.WriteAllText(pasta + "pinturas/azul.txt", "modelBase=azul.png\n");
        }

        /// <summary>
        /// The player's bus as the mobile controls hold it; it changes whenever the bus is rebuilt.
        /// </summary>
        static GameObject Bus => CyveviaMobileControls.instance.busaoJogador;

        [Fact]
        public void AModBusIsBuiltInTheMapAtTheEntryPointAndReloads()
        {
            CriaModBus();
            CyveviaPrefs.SetInt("usarModBus", 1);
            CyveviaPrefs.SetString("onibusDaPasta", "meubus.ini");
            CyveviaPrefs.SetString("skinDoMod", "azul.txt");
            // With this key set, the loader also creates the in-game debug console that is checked
            // below.
            CyveviaPrefs.SetInt("carregarConsoleDebug", 1);
            CyveviaPrefs.SetString("mapa", "Matagal");
            Load("carregaMapa");
            // 120 frames leave time for the map and the mod bus to load.
            Host.Frames(120);

            // The built bus is named after the ini's base folder and placed at the DEFAULT entry
            // point.
            Assert.Equal("meubus", Bus.name);
            Assert.Equal(GameObject.Find("Entrypoints/DEFAULT").transform.position, Bus.transform.position);
            Assert.True(Bus.GetComponent<Cyvevia.CYVEVIAControlesBus>().ehMod);
            Assert.Equal(9000f, Bus.GetComponent<Rigidbody>().mass);
            Texture skin = Bus.transform.Find("meshCompleto/model/corpo").GetComponent<Renderer>().material.mainTexture;
            Assert.Equal(4, skin.width);
            Assert.NotNull(Bus.transform.Find("Wheels/modelWheelFL/roda"));
            Assert.NotNull(GameObject.Find("IngameDebugConsole(Clone)"));
            Assert.DoesNotContain("Error: Deu ruim ao desativar animacoes...", Log);   // the base's wiper is there

            // Ctrl+Return reloads with the cached skin; Shift+Return reads the files again.
            Host.SetKey(KeyCode.LeftControl, true);
            Tap(KeyCode.Return);
            Host.SetKey(KeyCode.LeftControl, false);
            Host.Frames(120);
            // The cached texture is the same object, not a copy read again from disk.
            Assert.Same(skin, Bus.transform.Find("meshCompleto/model/corpo").GetComponent<Renderer>().material.mainTexture);
            Host.SetKey(KeyCode.LeftShift, true);
            Tap(KeyCode.Return);
            Host.SetKey(KeyCode.LeftShift, false);
            Host.Frames(120);
            Assert.NotSame(skin, Bus.transform.Find("meshCompleto/model/corpo").GetComponent<Renderer>().material.mainTexture);
            // After two reloads only one bus controller exists, so each reload removes the
            // previous bus.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Cyvevia.CYVEVIAControlesBus>());
        }
        [Fact]
        public void TheBanServerBlocksTheModByItsMd5AndAnEmptyCodeOnlyLogs()
        {
            CriaModBus();
            Player.ModBase.Registra();
            int porta = PortaLivre();
            // The server answers "modbloqueado" to every request and records the path.
            var http = Servidor(porta, "modbloqueado", out Func<string> pedido);
            try
            {
                Load("LOAD4_cenaEscolhaLinha");
                var carregador = new GameObject().AddComponent<CarregaModBusV1>();
                carregador.scriptModBan = new GameObject("valida").AddComponent<ModBanV1>();
                carregador.scriptModBan.sURLChecaBanMod = "http://127.0.0.1:" + porta + "/sumod.php?mod=";
                // The loader still returns a bus; the ban check runs alongside it, and its result
                // arrives as a message box.
                Assert.NotNull(carregador.LoadBusModV1("meubus.ini", "azul.txt"));
                Until(() => EasyMessageBox.Open.Count > 0);

                // The mod is identified by the MD5 of its ini file, appended to the check URL.
                Assert.Equal("/sumod.php?mod=" + CyveviaUtils.CalculateMD5FromFile(ProtonPaths.pastaModsBuses + "meubus.ini"), pedido());
                Assert.True(ModBanV1.ehModBanido);
                Assert.Contains("3D", EasyMessageBox.Open.Single().Message);
                // Closing the ban message returns to the main menu after one frame.
                Run("box 1");
                Host.Frame();
                Assert.Equal(Player.Scenes.MainMenu, ActiveScene);

                // An empty hash is only logged and sends no request, so the ban flag stays false.
                new GameObject().AddComponent<ModBanV1>().ChecaHashMD5("");
                Assert.Contains("Hash do mod vazio!", Log);
                Assert.False(ModBanV1.ehModBanido);
            }
            finally
            {
                http.Close();
                // The ban flag is static and is cleared here so that it does not leak into later
                // facts.
                ModBanV1.ehModBanido = false;
            }
        }

        [Fact]
        public void AMissingModOrModelLoadsNoBus()
        {
            CyveviaPrefs.SetInt("usarModBus", 1);
            CyveviaPrefs.SetString("onibusDaPasta", "naoexiste.ini");
            CyveviaPrefs.SetString("mapa", "Matagal");
            Load("carregaMapa");
            Host.Frames(120);
            // A missing ini logs both the missing-mod line and the serious load error.
            Assert.Contains(Log, l => l.Contains("Mod inexistente!"));
            Assert.Contains(Log, l => l.Contains("ERRO GRAVE AO CARREGAR O MOD!"));

            CriaModBus();
            File.Delete(ProtonPaths.pastaModsBuses + "meubus/corpo.obj");
            var carregador = new GameObject().AddComponent<CarregaModBusV1>();
            carregador.scriptModBan = new GameObject("valida").AddComponent<ModBanV1>();
            // Without its base model the loader returns null and logs the missing-model line.
            Assert.Null(carregador.LoadBusModV1("meubus.ini", "azul.txt"));
            Assert.Contains(Log, l => l.Contains("Mod sem o modelo base"));
        }

        [Fact]
        public void TheOldNumberedModIsBuiltAtTheEntryPointFromItsIniFiles()
        {
            // The older format reads a numbered folder, here 3, under Data/mod.
            string pasta = Path.Combine(Data, "mod", "3") + "/";
            Directory.CreateDirectory(pasta);
            File.WriteAllText(pasta + "modmepbus.ini", "busPhysics=fisica.ini\n");
            File.WriteAllText(pasta + "_models.ini", "modelBase=corpo.obj\nmodelWheelRR=roda.obj\nmodelWheelRR_centerPosZ=-4\n");
            // The physics file sets mass, torque and the radius for axle 2.
            File.WriteAllText(pasta + "fisica.ini", "rigidbody_mass=7000\nmepcontrol_torque=3000\naxle2_wheelRadius=0.6\n");
            File.WriteAllText(pasta + "corpo.obj", Triangulo);
            File.WriteAllText(pasta + "roda.obj", Triangulo);
            CyveviaPrefs.SetString("mapa", "Matagal");
            Load("carregaMapa");
            Host.Frames(120);
            // The entry point is moved after the map loads, so the mod is built at the new spot.
            GameObject.Find("Entrypoints/DEFAULT").transform.position = new Vector3(5, 0, 7);

            Run("call Main Camera/MEPCONTROL.CarregaModNumero 3");
            Host.Frames(2);
            // The camera's orbit target is the new mod bus.
            var bus = Find<MouseOrbitCSHARP>().Target.gameObject;
            var veiculo = bus.GetComponent<VeiculoSimples>();
            Assert.Equal(7000f, bus.GetComponent<Rigidbody>().mass);
            Assert.Equal(3000, veiculo.torque);
            Assert.True(veiculo.enabled && bus.GetComponent<Cyvevia.CYVEVIAControlesBus>().enabled);
            // The axle 2 radius reaches the wheel collider at index 3, the slot that also holds
            // the rear-right wheel.
            Assert.Equal(0.6f, veiculo.ColisorRodas[3].radius);
            // The wheel centre is the entry point plus its offset: (5, 0, 7) with z −4 gives (5,
            // 0, 3).
            Assert.Equal(new Vector3(5, 0, 3), veiculo.MeshRodas[3].parent.position);
            Assert.Equal(3, bus.transform.Find("corpo").GetComponent<MeshFilter>().mesh.vertices.Length);
            // The stock bus that was already in the map has its controls turned off.
            Assert.False(Bus.GetComponent<Cyvevia.CYVEVIAControlesBus>().enabled);
        }

        [Fact]
        public void TheMapModBuildsTileZeroFromIts3dsFilesWithTheTrainingEntryPoint()
        {
            string pasta = ProtonPaths.pastaModsMapas + "Teste 1/tiles/0x0/";
            Directory.CreateDirectory(pasta);
            // The file name "predio" becomes the child of the tile, and the object name "casa"
            // becomes its child.
            File.WriteAllBytes(pasta + "predio.3ds", Modelo3ds("casa"));
            Player.Scenes.Build(new[]
            {
                new Player.Scenes.Root("GerenciaTiles", "GerenciaTiles", "GerenciaModMapa1")
                { Setup = go => go.GetComponent<GerenciaTiles>().ehModMapa = true },
            });
            Host.Frame();

            Assert.Equal(3, GameObject.Find("0x0/predio/casa").GetComponent<MeshFilter>().mesh.vertices.Length);
            Assert.NotNull(GameObject.Find("0x0/Entrypoints/TREINAMENTO"));
            Assert.True(GerenciaTiles.jaCarregouCenaInicial);
            // Textures for the map mod are read from its "textures" folder.
            Assert.Equal(ProtonPaths.pastaModsMapas + "Teste 1/textures/", _3DSReader.TexturePath);
        }

        /// <summary>A .3ds file with one triangle named nome (main, editor, object, mesh, vertex and face chunks).</summary>
        static byte[] Modelo3ds(string nome)
        {
            // A chunk is a 2-byte id, a 4-byte length that counts its own 6-byte header, and then
            // the body. BinaryWriter writes both numbers little-endian.
            byte[] Pedaco(ushort id, params byte[][] conteudo)
            {
                var m = new MemoryStream();
                var w = new BinaryWriter(m);
                byte[] corpo = conteudo.SelectMany(b => b).ToArray();
                w.Write(id);
                w.Write((uint)(6 + corpo.Length));
                w.Write(corpo);
                return m.ToArray();
            }
            byte[] Numeros(params object[] v)
            {
                var m = new MemoryStream();
                var w = new BinaryWriter(m);
                // Floats take 4 bytes and every other value is written as a 2-byte ushort.
                foreach (object o in v) { if (o is float f) w.Write(f); else w.Write((ushort)(int)o); }
                return m.ToArray();
            }
            // Vertex body: a count of 3 and 9 floats, 2 + 36 = 38 bytes, so the chunk is 44 bytes
            // long.
            byte[] vertices = Pedaco(0x4110, Numeros(3, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f));
            // Face body: a count of 1, three indices and a flags word, 8 bytes, so the chunk is 14
            // bytes long.
            byte[] faces = Pedaco(0x4120, Numeros(1, 0, 1, 2, 0));
            // The object name is NUL-terminated ASCII and comes before its mesh chunk.
            byte[] objeto = Pedaco(0x4000, Encoding.ASCII.GetBytes(nome + "\0"), Pedaco(0x4100, vertices, faces));
            return Pedaco(0x4D4D, Pedaco(0x3D3D, objeto));
        }
    }
}
