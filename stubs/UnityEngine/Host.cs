// The host side of the engine stand-in (there is no Unity player here): the program or a test registers
// scenes and prefabs, feeds input and runs frames of 0.02 s through this class.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Log = new List<string>();
        public static Action<string> OnLog;

        public static int ScreenWidth { get; set; } = 1280;
        public static int ScreenHeight { get; set; } = 720;
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static Vector3 Acceleration { get => Input.acceleration; set => Input.acceleration = value; }
        // Application.persistentDataPath: one folder for the game that outlives every run, as on a device.
        public static string DataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "drift-racing");

        // A fresh world: no objects, scenes or prefabs; time 0; input and log cleared; default screen and platform.
        // DataPath is kept.
        public static void Reset()
        {
            World.Reset();
            OpenIABEventManager.Reset();
            Social.Reset();
            Log.Clear();
            ScreenWidth = 1280;
            ScreenHeight = 720;
            Platform = RuntimePlatform.WindowsPlayer;
            Application.targetFrameRate = -1;
            AudioListener.volume = 1f;
            RenderSettings.fog = false;
            RenderTexture.active = null;
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!World.scenes.ContainsKey(name)) World.sceneNames.Add(name);
            World.scenes[name] = build;
        }

        // Built on first Resources.Load, as a template kept out of the scene.
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            World.prefabBuilders[path] = build;
            World.prefabs.Remove(path);
        }

        public static void LoadScene(string name) => World.Load(name);

        public static void Step() => World.Step();

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / World.Frame - 1e-6); n > 0; n--) World.Step();
        }

        // Sends OnCollisionEnter to target's scripts, as if other had hit it.
        public static void Collide(GameObject target, GameObject other, Vector3 point, Vector3 normal, Vector3 relativeVelocity)
        {
            var c = new Collision
            {
                gameObject = other,
                collider = (Collider)other.GetComponent(typeof(Collider)),
                relativeVelocity = relativeVelocity,
                contacts = new[] { new ContactPoint { point = point, normal = normal } }
            };
            World.Notify(target, "OnCollisionEnter", c, true, false);
        }

        // Touches for the next frame; they are cleared after it.
        public static void Touch(Vector2 position, TouchPhase phase) =>
            Input.touchList.Add(new Touch { fingerId = Input.touchList.Count, position = position, phase = phase });

        public static void SetMouse(Vector3 position, bool held)
        {
            Input.mousePosition = position;
            Input.mouseHeld = held;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.keys.Add(key);
            else Input.keys.Remove(key);
        }

        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        internal static void Write(string line)
        {
            Log.Add(line);
            OnLog?.Invoke(line);
        }
    }
}
