// Stand-ins for Unity's assets, audio, saved settings, logging and the application: only what src/ calls.
// Art and sound are named placeholders; playing a sound at a volume above zero is recorded in Host.sounds.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop, while in Unity it turns false by itself when the
            // clip ends.
            isPlaying = true;
            if (volume > 0f && clip != null) Host.sounds.Add(clip.name);
        }

        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public static class Resources
    {
        // What the host registered, by path.
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
    }

    // Kept in the file PlayerPrefs.txt of the working folder, so they outlive a run.
    public static class PlayerPrefs
    {
        public const string file = "PlayerPrefs.txt";
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return values.ContainsKey("i:" + key) && int.TryParse(values["i:" + key], out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { Set("i:" + key, value.ToString()); }

        public static string GetString(string key)
        {
            return values.ContainsKey("s:" + key) ? values["s:" + key] : string.Empty;
        }

        public static void SetString(string key, string value) { Set("s:" + key, value); }

        /// <summary>
        /// Rewrites the whole file on every set, while Unity keeps changes in memory until Save or
        /// until the application quits.
        /// </summary>
        private static void Set(string key, string value)
        {
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always reports a local network here, unlike Unity, which reports the device's actual
        /// connection, including NotReachable.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void Quit() { Host.quit = true; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
