// Stand-in for UnityEngine's Debug, Logger, Application, Time and LayerMask. Logs go to stderr so
// the host's stdout stays clean; errors are also kept in Engine.Errors.
using System;

namespace UnityEngine
{
    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message) => Write(null, message);

        public static void LogWarning(object message) => Write("Warning: ", message);

        public static void LogError(object message)
        {
            Record(message?.ToString());
            Write("Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            Record(exception.ToString());
            Write("Exception: ", exception);
        }

        private static void Record(string text)
        {
            lock (Engine.Errors)
            {
                Engine.Errors.Add(text);
            }
        }

        private static void Write(string prefix, object message)
        {
            if (unityLogger.logEnabled)
            {
                Console.Error.WriteLine(prefix + (message ?? "Null"));
            }
        }
    }

    public static class Application
    {
        /// <summary>-1 (Unity's default) or any value &lt;= 0 runs the frames at 60 per second.</summary>
        public static int targetFrameRate { get; set; } = -1;

        public static bool isPlaying => true;

        public static string persistentDataPath => Engine.PersistentDataPath;

        public static string streamingAssetsPath => Engine.StreamingAssetsPath;

        /// <summary>Sends OnApplicationQuit to every live behaviour; nothing else stops.</summary>
        public static void Quit()
        {
            Engine.InstallContext();
            Engine.Broadcast("OnApplicationQuit", null);
        }
    }

    /// <summary>Simulated time: each Engine.Frame() lasts 1 / targetFrameRate seconds.</summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        public static float unscaledDeltaTime => Engine.Step;

        public static float deltaTime => Engine.Step * timeScale;

        public static float time => (float)Engine.GameTime;

        public static float realtimeSinceStartup => (float)Engine.Realtime;
    }

    public struct LayerMask
    {
        public int value;

        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "Trash": return 8;
                default: return -1;
            }
        }
    }
}
