// Stand-ins for Unity's small static helpers: Color, Mathf, Time, Random, Debug (to the console),
// Screen (a 1280 x 720 display) and Application. Application reads no player settings, for this
// project has none: identifier and version are empty. Quit only records the request; the player
// (stubs/UnityPlayer) stops at the end of that frame.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
        public static Color white { get { return new Color(1, 1, 1); } }

        public static bool operator ==(Color x, Color y)
        {
            return Math.Abs(x.r - y.r) < 1e-5f && Math.Abs(x.g - y.g) < 1e-5f && Math.Abs(x.b - y.b) < 1e-5f && Math.Abs(x.a - y.a) < 1e-5f;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Color && this == (Color)other;
        }

        public override int GetHashCode()
        {
            return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>The shortest turn from current to target, in degrees from -180 to 180.</summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = ((target - current) % 360f + 360f) % 360f;
            return delta > 180f ? delta - 360f : delta;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Unity reads this from the real clock; here it only grows by each deltaTime that
        /// EngineLoop.RunFrame adds.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        public static string identifier { get { return ""; } }
        public static string version { get { return ""; } }
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// In a Unity player this is the data folder named after the executable; here it is a Data
        /// folder beside the program.
        /// </summary>
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        /// <summary>
        /// Unity puts this in a per-user folder that the platform chooses, not beside the program
        /// as here.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "PersistentData"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit requested");
            quitRequested = true;
        }
    }
}
