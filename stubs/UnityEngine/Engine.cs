// Stands in for the Unity engine: input, time, settings, the log, and the engine's part of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The pointer (mouse button 0, or a touch) and named buttons; the example or a test sets them.
    /// A Down, an Up and a press count for one frame.
    /// </summary>
    public static class Input
    {
        static bool held, down, up;
        static HashSet<string> pressed = new HashSet<string>();

        public static Vector3 mousePosition { get; private set; }

        public static void SetTouch(Vector3 position, bool hold)
        {
            mousePosition = position;
            down = hold && !held;
            up = !hold && held;
            held = hold;
        }

        public static void PressButton(string name) => pressed.Add(name);

        internal static void EndFrame()
        {
            down = up = false;
            pressed.Clear();
        }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetButtonDown(string name) => pressed.Contains(name);
    }

    /// <summary>
    /// Game time: each frame lasts 0.02 s times the timeScale at its start.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Saved whole numbers, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    /// <summary>
    /// Layer numbers by name: the built-in ones keep theirs, the project's own take 8 on, in the
    /// order first asked.
    /// </summary>
    public static class LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        public static int NameToLayer(string name)
        {
            if (!layers.ContainsKey(name))
            {
                layers[name] = layers.Count + 3;
            }
            return layers[name];
        }
    }

    /// <summary>
    /// Writes to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The engine's part: an empty scene, and one frame of it.
    /// </summary>
    public static class Engine
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void NewScene()
        {
            GameObject.scene.Clear();
            touching.Clear();
            Time.timeScale = 1f;
            Input.SetTouch(Vector3.zero, false);
            Input.EndFrame();
        }

        // Starts and updates the enabled scripts of the active objects, then tells both sides of
        // each pair of boxes, one a trigger, that has just begun to overlap.
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            MonoBehaviour[] scripts = Scripts(GameObject.scene.ToArray());
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && s.enabled))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started))
            {
                Call(script, "Update");
            }
            Collider[] colliders = Collider.All().ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Array.ForEach(Scripts(a.gameObject), script => Call(script, "OnTriggerEnter", b));
                        Array.ForEach(Scripts(b.gameObject), script => Call(script, "OnTriggerEnter", a));
                    }
                }
            }
            touching = now;
            Input.EndFrame();
        }

        static MonoBehaviour[] Scripts(params GameObject[] objects) =>
            objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        // Calls only while the script is enabled and its object active, as the engine does.
        static void Call(MonoBehaviour script, string method, params object[] arguments)
        {
            if (script.enabled && script.gameObject.activeSelf)
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
            }
        }
    }
}
