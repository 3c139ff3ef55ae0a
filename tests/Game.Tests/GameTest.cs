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

        public void Dispose()
        {
            Host.Reset(Path.Combine(Path.GetTempPath(), "game-tests-idle"));
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
