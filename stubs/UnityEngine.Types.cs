// Stand-in for the Unity engine's values, settings and services (UnityEngine): vectors, time,
// input, saves, the application and the assets that the scripts hold. Plain replacements, no art
// and no sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public float sqrMagnitude => x * x + y * y + z * z;
        public Vector3 normalized => this / (float)Math.Sqrt(sqrMagnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    // Holds the Euler angles of the rotation.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        // The build's Development Build setting, which the host sets; a player's build is not one.
        public static bool isDebugBuild;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    // The device's state for the next frame, which the host sets.
    public static class Input
    {
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    // Kept on the device: one plain text file in the current directory, read at the program's start
    // and written whenever a key is set or deleted. Each value keeps its type, int or string.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static readonly Dictionary<string, object> prefs = Load();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        // The scripts set some keys every frame; the file is rewritten only when a value changes.
        static void Set(string key, object value)
        {
            if (prefs.TryGetValue(key, out object old) && Equals(old, value)) return;
            prefs[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        static Dictionary<string, object> Load()
        {
            if (!System.IO.File.Exists(FileName)) return new Dictionary<string, object>();
            return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(FileName))
                .ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString());
        }

        static void Save() => System.IO.File.WriteAllText(FileName, JsonSerializer.Serialize(prefs));
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static RuntimePlatform platform =>
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        // From the current culture; the invariant culture is English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                while (!c.IsNeutralCulture && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
                if (c.Equals(CultureInfo.InvariantCulture)) return SystemLanguage.English;
                return Enum.TryParse(c.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static bool CanStreamedLevelBeLoaded(string levelName) => SceneManagement.SceneManager.builders.ContainsKey(levelName);
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }
    public enum SystemLanguage { English, Russian, Unknown }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
}
