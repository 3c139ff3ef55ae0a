using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the Player does, in a folder of its own: Host.Reset, the scene table,
    /// then scenes loaded by name and frames run; Player commands where a person would type them.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string Data;
        protected readonly List<string> Log = new List<string>();

        // The game's statics as a fresh process has them: each test starts from these, as a new
        // launch of the game would.
        static readonly List<(FieldInfo campo, object valor)> EstaticosIniciais =
            typeof(CyveviaPrefs).Assembly.GetTypes()
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .Select(f => (f, f.GetValue(null))).ToList();

        protected GameTest()
        {
            foreach (var (campo, valor) in EstaticosIniciais)
            {
                campo.SetValue(null, valor);
            }
            Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Host.Log = Log.Add;
            Host.Reset(Data);
            Player.Scenes.Install();
            EasyMessageBox.Open.Clear();
        }

        /// <summary>Marks the folder as played before, so scene 0 applies no first-run preset.</summary>
        protected void NotFirstRun()
        {
            File.WriteAllText(Path.Combine(Data, "firstrun.check"), "");
        }

        /// <summary>Loads a scene as the Player's "load" does and runs one frame.</summary>
        protected void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Host.ProcessPendingLoads();
            Host.Frame();
        }

        protected string Run(string command) => Player.Commands.Run(command);

        /// <summary>Presses and releases a key, then runs the frame that sees it.</summary>
        protected void Tap(KeyCode key)
        {
            Host.SetKey(key, true);
            Host.Frame();
            Host.SetKey(key, false);
            Host.Frame();
            Host.ProcessPendingLoads();
        }

        protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        protected static string ActiveScene => SceneManager.GetActiveScene().name;

        /// <summary>Starts the game again on the same folder, as a new launch would.</summary>
        protected void Relaunch()
        {
            Host.Reset(Data);
            Player.Scenes.Install();
        }

        /// <summary>A port on 127.0.0.1 that nothing listens on yet.</summary>
        protected static int PortaLivre()
        {
            var livre = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((System.Net.IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            return porta;
        }

        /// <summary>A server on 127.0.0.1:porta that answers one request with the text; pedido() is what it was asked.</summary>
        protected static System.Net.HttpListener Servidor(int porta, string resposta, out Func<string> pedido)
        {
            var http = new System.Net.HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            http.Start();
            string perguntou = null;
            System.Threading.Tasks.Task.Run(() =>
            {
                var c = http.GetContext();
                perguntou = c.Request.Url.PathAndQuery;
                c.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(resposta));
                c.Response.Close();
            });
            pedido = () => perguntou;
            return http;
        }

        // Runs frames until the condition holds (a request on the network takes real time).
        protected static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++)
            {
                Host.Frame();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        public void Dispose()
        {
            Host.Reset(Path.Combine(Path.GetTempPath(), "game-tests-idle"));
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
