// Stand-in for the Unity engine's runtime services: Time, Input, PlayerPrefs, Application, Screen, Debug, Gizmos, audio and rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 seconds with no setter in this stub, unlike Unity, where the fixed step
        /// can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape, N }

    public static class Input
    {
        static readonly HashSet<string> heldButtons = new HashSet<string>();
        static readonly HashSet<KeyCode> releasedKeys = new HashSet<KeyCode>();

        public static bool GetButton(string buttonName) { return heldButtons.Contains(buttonName); }
        public static bool GetKeyUp(KeyCode key) { return releasedKeys.Contains(key); }

        /// <summary>The host holds a virtual button down, or lets it go.</summary>
        public static void HoldButton(string buttonName, bool isHeld)
        {
            if (isHeld) heldButtons.Add(buttonName); else heldButtons.Remove(buttonName);
        }

        /// <summary>The host releases a key: GetKeyUp sees it during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { releasedKeys.Add(key); }

        internal static void EndFrame() { releasedKeys.Clear(); }
        internal static void Reset() { heldButtons.Clear(); releasedKeys.Clear(); }
    }

    /// <summary>Saved preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>Every saved key with its value, for the host to show.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.ToList(); } }
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer }

    public sealed class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Engine.SceneName; } }
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the host, unlike Unity, which reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>Set once the game has asked to quit.</summary>
        public static bool HasQuit { get; internal set; }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName); }
        /// <summary>
        /// Only prints the address in this stub, unlike Unity, which opens it in the system
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
        /// <summary>
        /// Prints and sets HasQuit in this stub, unlike a built Unity player, which closes.
        /// </summary>
        public static void Quit() { Console.WriteLine("Application.Quit"); HasQuit = true; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Empty body in this stub, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Each shape drawn is kept as a line of text, for the editor command to print.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> Drawn = new List<string>();

        static void Draw(string shape, params object[] values) { Drawn.Add(shape + " " + string.Join(" ", values) + " " + color); }

        public static void DrawSphere(Vector3 center, float radius) { Draw("Sphere", center, radius); }
        public static void DrawWireSphere(Vector3 center, float radius) { Draw("WireSphere", center, radius); }
        public static void DrawCube(Vector3 center, Vector3 size) { Draw("Cube", center, size); }
        public static void DrawWireCube(Vector3 center, Vector3 size) { Draw("WireCube", center, size); }
        public static void DrawLine(Vector3 from, Vector3 to) { Draw("Line", from, to); }
        public static void DrawRay(Vector3 from, Vector3 direction) { Draw("Ray", from, direction); }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;

        public AudioClip clip;
        public float volume = 1f;
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public bool isPlaying { get { return playing && !paused; } }

        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip oneShot) { OneShots.Add(oneShot); }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }
    }
}
