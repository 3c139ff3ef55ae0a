// The host side of the engine stand-in (not a Unity API): the Player and the tests drive the engine through it:
// reset, build list, frames, queued scene loads, input, log sink, recorded URLs/quit, root objects, resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<string> s_buildList = new List<string>();
        static readonly List<string> s_openedUrls = new List<string>();

        public static List<string> BuildList => s_buildList;

        // Whether a scene name is in the build (null: every name is; reset to null by Reset).
        public static Func<string, bool> SceneInBuild;

        // Unscaled seconds per frame.
        public static float FrameStep = 0.02f;

        // Debug.Log/LogWarning/LogError sink.
        public static Action<string> Log = Console.WriteLine;

        public static List<string> OpenedUrls => s_openedUrls;
        public static bool QuitCalled { get; internal set; }

        // Application.version and Application.systemLanguage as the host wants them (reset to "1.0"/English by Reset).
        public static string Version = "1.0";
        public static SystemLanguage Language = SystemLanguage.English;

        public static void Reset(string dataPath)
        {
            Engine.DestroyAll();
            SceneState.Reset();
            SceneManagement.SceneManager.ClearEvents();
            Resources.ResetState();
            s_buildList.Clear();
            SceneInBuild = null;
            s_openedUrls.Clear();
            QuitCalled = false;
            FrameStep = 0.02f;
            Version = "1.0";
            Language = SystemLanguage.English;
            Time.ResetState();
            Input.ResetState();
            Random.ResetState();
            Application.ResetState();
            Screen.ResetState();
            QualitySettings.ResetState();
            string full = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(full);
            Application.s_persistentDataPath = full;
            PlayerPrefs.Load();
        }

        // Runs one frame: pending loads, time, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate,
        // end of frame, deferred destroys, then this frame's input edges are cleared.
        public static void Frame()
        {
            ProcessPendingLoads();
            Time.BeginFrame(FrameStep);
            Engine.RunStarts();
            if (Time.timeScale > 0f)
            {
                Time.s_inFixedTimeStep = true;
                try
                {
                    Engine.RunUpdates(Engine.Phase.Fixed);
                    Engine.RunCoroutines(Coroutine.Wait.FixedUpdate);
                }
                finally { Time.s_inFixedTimeStep = false; }
            }
            Engine.RunUpdates(Engine.Phase.Update);
            Engine.RunInvokes();
            Engine.RunCoroutines(Coroutine.Wait.NextFrame);
            Engine.RunUpdates(Engine.Phase.Late);
            Engine.RunCoroutines(Coroutine.Wait.EndOfFrame);
            Engine.FlushDestroys();
            Engine.CompactLists();
            Input.EndFrame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        // Does the Destroy() calls made outside a frame and the queued LoadScene/LoadLevel calls now.
        public static void ProcessPendingLoads()
        {
            Engine.FlushDestroys();
            SceneState.ProcessPending();
        }

        public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
        public static void SetButton(string name, bool down) => Input.SetButton(name, down);
        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
        public static void SetMouseButton(int button, bool down) => Input.SetMouseButton(button, down);
        public static void SetMousePosition(Vector3 p) => Input.s_mousePosition = p;

        // Root GameObjects of the loaded scenes and DontDestroyOnLoad, in creation order.
        public static IEnumerable<GameObject> RootObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject g in Engine.LiveGameObjects())
                if ((object)g.m_transform.m_parent == null) list.Add(g);
            return list;
        }

        // Every PlayerPrefs key with its value (int, float or string), sorted by key: for the host's "prefs" dump.
        public static SortedDictionary<string, object> PlayerPrefsEntries() => PlayerPrefs.Snapshot();

        // Resources.Load(path) returns this object (when of the asked type) instead of a blank placeholder.
        // A scene GameObject given here becomes an asset (a prefab): out of the scenes, not updated, not found.
        public static void RegisterResource(string path, Object obj) => Resources.Register(path, obj);

        // A new empty GameObject that is an asset (a prefab to fill): components added to it get no Awake.
        public static GameObject NewAsset(string name) => Resources.NewAssetGameObject(name);
    }
}
