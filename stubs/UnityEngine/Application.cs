// Stands in for Unity's Application (paths under the data folder, level loading, Quit), Debug and AsyncOperation.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        internal static string loadedLevel = "";
        public static string loadedLevelName => loadedLevel;
        public static bool isPlaying => true;
        /// <summary>
        /// Always Android here; Unity reports the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath => Path.Combine(EngineLoop.DataFolder, "persistent");
        public static string dataPath => Path.Combine(EngineLoop.DataFolder, "data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        internal static void Reset()
        {
            loadedLevel = "";
            Directory.CreateDirectory(persistentDataPath);
            Directory.CreateDirectory(streamingAssetsPath);
        }

        // The load happens at the end of the frame.
        public static void LoadLevel(string name) => EngineLoop.RequestLoad(name, null);
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            EngineLoop.RequestLoad(name, op);
            return op;
        }

        public static void Quit()
        {
            // Only saves prefs and sets QuitRequested; Unity closes the player.
            PlayerPrefs.Save();
            EngineLoop.QuitRequested = true;
        }
    }

    public static class Debug
    {
        static string Text(object message) => message?.ToString() ?? "Null";
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
        internal static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
        /// <summary>
        /// Empty here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}

namespace UnityEngine.SceneManagement
{
    // Only imported by src (UIShowMissionInfo); loads go through Application.LoadLevel.
    public static class SceneManager { }
}
