// Stand-in for Unity's Debug: Log/LogWarning/LogError/LogException go to Host.Log ("Warning: ", "Error: ",
// "Exception: " prefixes); DrawRay/DrawLine draw nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        internal static void Emit(string line)
        {
            Action<string> sink = Host.Log;
            if (sink != null) sink(line);
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Emit(Text(message));
        /// <summary>
        /// The context argument is ignored here; Unity uses it to link the message to that object
        /// in the Console.
        /// </summary>
        public static void Log(object message, Object context) => Emit(Text(message));
        public static void LogFormat(string format, params object[] args) => Emit(string.Format(format, args));
        public static void LogWarning(object message) => Emit("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => Emit("Warning: " + Text(message));
        public static void LogWarningFormat(string format, params object[] args) => Emit("Warning: " + string.Format(format, args));
        public static void LogError(object message) => Emit("Error: " + Text(message));
        public static void LogError(object message, Object context) => Emit("Error: " + Text(message));
        public static void LogErrorFormat(string format, params object[] args) => Emit("Error: " + string.Format(format, args));
        public static void LogException(Exception exception) => Engine.LogException(exception);
        public static void LogException(Exception exception, Object context) => Engine.LogException(exception);

        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }

        /// <summary>
        /// Fixed to true here; in Unity it is true only in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
    }
}
