// Stand-in for Unity's Application: paths chosen by the host, version/language from Host, LoadLevel/loadedLevel
// (old API, through SceneManager), OpenURL and Quit recorded and printed (not acted on).
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
        Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30,
        SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37,
        Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        internal static string s_persistentDataPath = Path.GetFullPath("PlayerData");

        internal static void ResetState()
        {
            targetFrameRate = -1;
            backgroundLoadingPriority = ThreadPriority.BelowNormal;
            runInBackground = false;
        }

        public static string persistentDataPath => s_persistentDataPath;
        /// <summary>
        /// Placed under the persistent data folder here; in Unity dataPath is the game's own
        /// install data folder, apart from persistentDataPath.
        /// </summary>
        public static string dataPath => Path.Combine(s_persistentDataPath, "Data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.Combine(s_persistentDataPath, "Cache");

        public static bool isPlaying => true;
        public static bool isEditor => false;
        /// <summary>
        /// Always false here, whatever the platform; Unity reports true on mobile players such as
        /// Android and iOS.
        /// </summary>
        public static bool isMobilePlatform => false;
        public static string version => Host.Version;
        public static SystemLanguage systemLanguage => Host.Language;

        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        public static bool runInBackground { get; set; }

        // Old scene API.
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;
        public static string loadedLevelName => SceneManager.GetActiveScene().name;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index, LoadSceneMode.Single);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name, LoadSceneMode.Single);
        public static void LoadLevelAdditive(int index) => SceneManager.LoadScene(index, LoadSceneMode.Additive);
        public static void LoadLevelAdditive(string name) => SceneManager.LoadScene(name, LoadSceneMode.Additive);

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }

        // Recorded, prefs saved (as Unity does on quit); the host decides whether to stop.
        public static void Quit()
        {
            Host.QuitCalled = true;
            PlayerPrefs.Save();
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// The exit code is dropped here, while Unity's standalone player hands it back as the
        /// process exit code.
        /// </summary>
        public static void Quit(int exitCode) => Quit();
    }
}
