// Stand-in for Unity's engine (not Unity itself): vectors, time, randomness, logging, prefs, resources and input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        /// <summary>
        /// Only x and y are printed, to at most two decimals; Unity's Vector3.ToString prints all
        /// three components.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    /// <summary>A frame is one fixed step; time is the frame's start.</summary>
    public static class Time
    {
        public static float time => (float)Engine.Now;
        public static float deltaTime => Engine.Step;
        public static float fixedDeltaTime => Engine.Step;
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>The top is excluded; min is returned when max is not above it.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        /// <summary>Both ends are included.</summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"[{Time.time:0.00}] {message}");
    }

    public static class PlayerPrefs
    {
        /// <summary>Kept by the host between launches.</summary>
        public static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.LoadPrefab(path);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>Set by the host's pointer (Engine.Press, Drag and Release).</summary>
    public static class Input
    {
        internal static TouchPhase phase;

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount { get; internal set; }

        /// <summary>
        /// The index is ignored, so any index gives the same touch carrying the current phase,
        /// where Unity returns the touch at that index.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { phase = phase };
    }
}
