// A stand-in for the Unity engine, written from the game's calls; no part of the game.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public Vector3 normalized
        {
            get
            {
                float length = Distance(this, default);
                return length == 0 ? this : this * (1 / length);
            }
        }

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
    }

    public enum KeyCode
    {
        UpArrow, DownArrow, LeftArrow, RightArrow, Space
    }

    /// <summary>
    /// Keys by the names a player types (w, UpArrow, Space; mouse0 for the left button), set by the
    /// host: Press makes them down for the frame that follows and held until the next Press.
    /// </summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> down = new HashSet<string>();
        public static Vector3 mousePosition;

        public static void Press(IEnumerable<string> keys)
        {
            held = new HashSet<string>(keys);
            down = new HashSet<string>(keys);
        }

        public static bool GetKey(KeyCode key) => GetKey(key.ToString());
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);

        public static float GetAxis(string axis) => axis == "Horizontal"
            ? Held("RightArrow", "d") - Held("LeftArrow", "a")
            : Held("UpArrow", "w") - Held("DownArrow", "s");

        static int Held(string arrow, string letter) => GetKey(arrow) || GetKey(letter) ? 1 : 0;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    /// <summary>Art is a blank placeholder, known by its name.</summary>
    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class Canvas : Component
    {
    }

    public class AudioSource : Component
    {
        public void Play() => Engine.sounds++;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
    }

    public class Text : Component
    {
        public string text;
        public int fontSize = 14;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the loaded scene at the end of the frame.</summary>
        public static void LoadScene(string name) => Engine.sceneToLoad = name;
    }
}
