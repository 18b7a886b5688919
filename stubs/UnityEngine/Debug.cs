// Stand-in for UnityEngine.Debug: Log prints one line to the standard output; warnings, errors and exceptions
// print one line to the standard error; drawing calls do nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Fixed at true; Unity gives false in a release player build.
        /// </summary>
        public static bool isDebugBuild => true;

        private static string Line(object message) => (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace('\n', ' ');

        public static void Log(object message) => Console.Out.WriteLine(Line(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + Line(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + Line(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + Line(exception));
        public static void LogException(Exception exception, Object context) => LogException(exception);
        /// <summary>
        /// Prints an error line, where Unity logs an assertion, and only when built with
        /// UNITY_ASSERTIONS.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        /// <summary>
        /// Does nothing; Unity pauses the editor.
        /// </summary>
        public static void Break() { }
    }
}
