// Stand-in for UnityEngine's Application, Time, Screen, SystemInfo, Debug and Resources
// (engine replacement; Unity is not available here).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;
        public static string loadedLevelName => World.loadedLevelName;
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; }
        }

        // The load happens at the end of the frame; names match whatever their case.
        public static void LoadLevel(string name) => World.RequestLoad(name, null);

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            if (levelName == null || !World.scenes.ContainsKey(levelName)) { World.RequestLoad(levelName, null); return null; }
            var op = new AsyncOperation();
            World.RequestLoad(levelName, op);
            return op;
        }

        /// <summary>
        /// Only logs the address, while Unity's OpenURL opens it in the browser or the matching
        /// app.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        // A blank image of the screen's size.
        public static void CaptureScreenshot(string filename) =>
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng(Screen.width, Screen.height));
    }

    public static class Time
    {
        public static float deltaTime => World.deltaTime;
        public static float time => (float)World.time;
        public static float timeScale { get => World.timeScale; set => World.timeScale = Math.Max(0f, value); }
    }

    public static class Screen
    {
        public static int width => Host.ScreenWidth;
        public static int height => Host.ScreenHeight;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    // Lines go to Host.Log and Host.OnLog as they come.
    public static class Debug
    {
        public static void Log(object message) => Host.Write(Text(message));
        public static void LogWarning(object message) => Host.Write("Warning: " + Text(message));
        public static void LogError(object message) => Host.Write("Error: " + Text(message));
        static string Text(object m) => m == null ? "Null" : m.ToString();
    }

    // Prefabs the host registered (Host.RegisterPrefab).
    public static class Resources
    {
        public static Object Load(string path) => World.Prefab(path);

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject go = World.Prefab(path);
            if (go == null || systemTypeInstance.IsInstanceOfType(go)) return go;
            return typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
        }
    }
}
