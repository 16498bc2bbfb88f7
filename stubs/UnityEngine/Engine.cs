// Stand-in for the Unity engine: time, input, logging, quitting, sound and the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    /// <summary>
    /// Reads the keys and the mouse that the player holds in HeldKeys, MouseHeld and mousePosition.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> HeldKeys = new HashSet<string>();
        public static bool MouseHeld;
        public static Vector3 mousePosition;

        public static bool GetKey(string name) => HeldKeys.Contains(name);
        public static bool GetMouseButton(int button) => button == 0 && MouseHeld;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>
    /// There is no audio device: playing says so instead.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log($"{gameObject.name}'s sound plays");
    }

    /// <summary>
    /// Runs the scene as the engine does: Awake then Start on every script, then Update each frame.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// Drops the objects, input and time of the scene before, so that a new one can be built.
        /// </summary>
        public static void Load()
        {
            GameObject.All.Clear();
            Input.HeldKeys.Clear();
            Input.MouseHeld = false;
            Input.mousePosition = new Vector3(0, 0, 0);
            Time.deltaTime = Time.fixedTime = Time.time = Time.realtimeSinceStartup = 0;
        }

        public static void Start()
        {
            Send("Awake");
            Send("Start");
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.fixedTime += seconds;
            Time.time += seconds;
            Time.realtimeSinceStartup += seconds;
            Send("Update");
        }

        private static void Send(string message)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var script in GameObject.All.SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList())
            {
                script.GetType().GetMethod(message, flags)?.Invoke(script, null);
            }
        }
    }
}
