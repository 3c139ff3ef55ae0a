// Stand-in for Unity's display and device settings: Screen, SleepTimeout, QualitySettings, SystemInfo,
// DynamicGI and Gizmos. They hold what the scripts set; nothing is shown or drawn.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        // The display the host pretends to have; SetResolution changes the window size, not the display.
        const int DisplayWidth = 1920, DisplayHeight = 1080;

        internal static void ResetState()
        {
            width = DisplayWidth;
            height = DisplayHeight;
            fullScreen = true;
            sleepTimeout = SleepTimeout.SystemSetting;
            lockCursor = false;
        }

        public static int width { get; private set; } = DisplayWidth;
        public static int height { get; private set; } = DisplayHeight;
        public static bool fullScreen { get; set; } = true;
        /// <summary>
        /// Fixed at 96, whereas Unity reports the display's DPI, or 0 when it cannot tell.
        /// </summary>
        public static float dpi => 96f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool lockCursor { get; set; }

        public static Resolution currentResolution => new Resolution { width = DisplayWidth, height = DisplayHeight, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }

        /// <summary>
        /// The refresh rate is ignored here, unlike Unity.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) => SetResolution(w, h, full);
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class QualitySettings
    {
        static readonly string[] s_names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int s_level = 3;

        internal static void ResetState()
        {
            s_level = 3;
            shadowDistance = 150f;
            antiAliasing = 0;
            vSyncCount = 1;
            pixelLightCount = 4;
            lodBias = 1f;
        }

        public static string[] names => (string[])s_names.Clone();
        public static int GetQualityLevel() => s_level;
        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_level = Mathf.Clamp(index, 0, s_names.Length - 1);
        }

        public static float shadowDistance { get; set; } = 150f;
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
        public static int pixelLightCount { get; set; } = 4;
        public static float lodBias { get; set; } = 1f;
    }

    public sealed class SystemInfo
    {
        // Headless: no graphics device, as Unity run with -nographics.
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
        public static string deviceModel => "Headless";
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int processorCount => Environment.ProcessorCount;
        /// <summary>
        /// Fixed at 4096 MB, not the machine's memory as Unity reports.
        /// </summary>
        public static int systemMemorySize => 4096;
    }

    public sealed class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Direct3D11 = 2, Null = 4, OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Direct3D12 = 18, Vulkan = 21
    }
}
