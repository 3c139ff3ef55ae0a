// Stand-in for Unity's scene management (UnityEngine.SceneManagement): a build list set by the host, queued
// Single/Additive loads done at the start of the next frame, sceneLoaded, the active scene, async loads and unloads.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    // One loaded scene, or the DontDestroyOnLoad pseudo-scene, or the asset pseudo-scene (never loaded).
    internal sealed class SceneData
    {
        static int s_nextHandle;
        public readonly int handle = ++s_nextHandle;
        public string name;
        public int buildIndex = -1;
        public bool isLoaded;
    }

    internal static class SceneState
    {
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active;
        internal static SceneData loading;      // while sceneLoaded fires
        internal static SceneData dontDestroy;
        internal static SceneData assets;
        internal static bool creatingAsset;
        internal static readonly List<PendingLoad> pending = new List<PendingLoad>();
        internal static readonly List<AsyncOperation> nextFrameOps = new List<AsyncOperation>();

        internal sealed class PendingLoad
        {
            public string name;
            public int buildIndex;
            public SceneManagement.LoadSceneMode mode;
            public AsyncOperation op;
            public SceneData unload;
        }

        static SceneState() { Reset(); }

        internal static void Reset()
        {
            loaded.Clear();
            pending.Clear();
            nextFrameOps.Clear();
            dontDestroy = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
            assets = new SceneData { name = "", isLoaded = false };
            active = new SceneData { name = "", isLoaded = true };   // the untitled scene the host starts in
            loaded.Add(active);
            loading = null;
            creatingAsset = false;
        }

        internal static SceneData SceneForNew()
        {
            if (creatingAsset) return assets;
            return loading ?? active;
        }

        internal static int IndexOf(string name)
        {
            List<string> list = Host.BuildList;
            for (int i = 0; i < list.Count; i++) if (list[i] == name) return i;
            return -1;
        }

        internal static void Queue(PendingLoad p) { pending.Add(p); }

        // Loads queued by LoadScene/LoadSceneAsync/UnloadSceneAsync, and async operations due this frame.
        internal static void ProcessPending()
        {
            if (nextFrameOps.Count > 0)
            {
                var ops = nextFrameOps.ToArray();
                nextFrameOps.Clear();
                foreach (AsyncOperation op in ops) op.Complete();
            }
            if (pending.Count == 0) return;
            var now = pending.ToArray();
            pending.Clear();
            foreach (PendingLoad p in now)
            {
                if (p.op != null && !p.op.allowSceneActivation)
                {
                    p.op.m_progress = 0.9f;
                    pending.Add(p);
                    continue;
                }
                if (p.unload != null) Unload(p.unload);
                else Load(p);
                if (p.op != null) p.op.Complete();
            }
        }

        static void Load(PendingLoad p)
        {
            if (p.mode == SceneManagement.LoadSceneMode.Single)
            {
                foreach (GameObject g in Engine.objects.ToArray())
                {
                    if (g.m_destroyed || (object)g.m_transform.m_parent != null) continue;
                    if (g.m_scene == dontDestroy || g.m_scene == assets) continue;
                    Engine.DestroyNow(g, true);
                }
                // Scenes dropped here are only marked unloaded, and sceneUnloaded is not raised
                // for them, unlike Unity, which raises it for each scene a Single load replaces.
                foreach (SceneData s in loaded) s.isLoaded = false;
                loaded.Clear();
            }
            // The new scene starts empty because nothing is instantiated from scene content, so
            // only sceneLoaded handlers and later code give it objects; Unity creates the scene's
            // objects before sceneLoaded fires.
            var scene = new SceneData { name = p.name, buildIndex = p.buildIndex, isLoaded = true };
            loaded.Add(scene);
            if (p.mode == SceneManagement.LoadSceneMode.Single) active = scene;
            Time.s_levelLoadTime = Time.s_time;
            SceneData previous = loading;
            loading = scene;
            try { SceneManagement.SceneManager.FireSceneLoaded(new SceneManagement.Scene(scene), p.mode); }
            finally { loading = previous; }
        }

        static void Unload(SceneData scene)
        {
            if (!scene.isLoaded) return;
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.m_destroyed || (object)g.m_transform.m_parent != null) continue;
                if (g.m_scene == scene) Engine.DestroyNow(g, true);
            }
            scene.isLoaded = false;
            loaded.Remove(scene);
            if (active == scene && loaded.Count > 0) active = loaded[0];
            SceneManagement.SceneManager.FireSceneUnloaded(new SceneManagement.Scene(scene));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData m_data;

        internal Scene(SceneData data) { m_data = data; }

        public int handle => m_data == null ? 0 : m_data.handle;
        public string name => m_data == null ? null : m_data.name;
        /// <summary>
        /// Gives the bare scene name, whereas Unity gives the scene's asset path, such as one
        /// ending in ".unity".
        /// </summary>
        public string path => m_data == null ? "" : m_data.name;
        public int buildIndex => m_data == null ? -1 : m_data.buildIndex;
        public bool isLoaded => m_data != null && m_data.isLoaded;
        public bool IsValid() => m_data != null && m_data != SceneState.assets;

        public int rootCount => GetRootGameObjects().Length;

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            if (m_data == null) return list.ToArray();
            foreach (GameObject g in Engine.objects)
                if (!g.m_destroyed && (object)g.m_transform != null && (object)g.m_transform.m_parent == null && g.m_scene == m_data)
                    list.Add(g);
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.m_data == b.m_data;
        public static bool operator !=(Scene a, Scene b) => a.m_data != b.m_data;
        public bool Equals(Scene other) => m_data == other.m_data;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static void ClearEvents()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }

        // Each handler runs on its own: an exception is logged and the others still run.
        internal static void FireSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            UnityAction<Scene, LoadSceneMode> h = sceneLoaded;
            if (h == null) return;
            foreach (Delegate d in h.GetInvocationList())
            {
                try { ((UnityAction<Scene, LoadSceneMode>)d)(scene, mode); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        internal static void FireSceneUnloaded(Scene scene)
        {
            UnityAction<Scene> h = sceneUnloaded;
            if (h == null) return;
            foreach (Delegate d in h.GetInvocationList())
            {
                try { ((UnityAction<Scene>)d)(scene); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        public static int sceneCount => SceneState.loaded.Count;
        public static int sceneCountInBuildSettings => Host.BuildList.Count;

        public static Scene GetActiveScene() => new Scene(SceneState.active);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            SceneState.active = scene.m_data;
            return true;
        }

        public static Scene GetSceneAt(int index) => new Scene(SceneState.loaded[index]);

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData s in SceneState.loaded) if (s.name == name) return new Scene(s);
            return new Scene(null);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (SceneData s in SceneState.loaded) if (s.buildIndex == buildIndex) return new Scene(s);
            return new Scene(null);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode, null);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Queue(sceneBuildIndex, mode, null);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            return Queue(sceneName, mode, op) ? op : null;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            return Queue(sceneBuildIndex, mode, op) ? op : null;
        }

        static bool Queue(string sceneName, LoadSceneMode mode, AsyncOperation op)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index -1");
                return false;
            }
            string name = sceneName;
            int slash = name.LastIndexOf('/');
            if (slash >= 0) name = name.Substring(slash + 1);
            if (name.EndsWith(".unity")) name = name.Substring(0, name.Length - 6);
            // When the host sets no SceneInBuild check, any name is queued, with build index -1 if
            // the build list lacks it; Unity refuses a scene that is not in the build.
            if (Host.SceneInBuild != null && !Host.SceneInBuild(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            SceneState.Queue(new SceneState.PendingLoad { name = name, buildIndex = SceneState.IndexOf(name), mode = mode, op = op });
            return true;
        }

        static bool Queue(int index, LoadSceneMode mode, AsyncOperation op)
        {
            if (index < 0 || index >= Host.BuildList.Count)
            {
                Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            SceneState.Queue(new SceneState.PendingLoad { name = Host.BuildList[index], buildIndex = index, mode = mode, op = op });
            return true;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded)
                throw new ArgumentException("Scene to unload is invalid");
            if (SceneState.loaded.Count <= 1)
            {
                Debug.LogWarning("Unloading the last loaded scene " + scene.name + ", is not supported.");
                return null;
            }
            var op = new AsyncOperation();
            SceneState.Queue(new SceneState.PendingLoad { name = scene.name, unload = scene.m_data, op = op });
            return op;
        }
    }
}
