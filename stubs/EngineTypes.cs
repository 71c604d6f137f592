// Stand-in for the engine's value types, services and asset classes that the game's scripts call:
// the application and its scenes, time, input, screen, maths, logging, saved preferences, JSON,
// immediate-mode GUI, audio and rendering components. Rendering and sound only print or store.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public enum KeyCode { Escape }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get { return EngineHost.SceneName(loadedLevel); } }
        /// <summary>The game is built for Android only.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>Loads at the end of the current frame.</summary>
        public static void LoadLevel(int index) { EngineHost.pendingLevel = index; }
        public static void LoadLevel(string name) { LoadLevel(EngineHost.SceneIndex(name)); }
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keyDown == key; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.mouseUp; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable sizes of 480 by 800 that nothing updates, whereas Unity's
        /// Screen.width and height are read-only and report the current display. Scaler's factors
        /// follow them, for example 480 / 320 = 1.5 across.
        /// </summary>
        public static int width = 480, height = 800;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float PingPong(float t, float length) { t %= 2 * length; return t <= length ? t : 2 * length - t; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(float f, Vector3 a) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator *(Vector3 a, float f) { return f * a; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + t * (b - a); }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistance || d.magnitude == 0 ? target : current + (maxDistance / d.magnitude) * d;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Prints only the exception's type and message, with no stack trace, unlike Unity's
        /// console entry.
        /// </summary>
        public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing and returns nothing, whereas Unity's version unloads unreferenced assets
        /// and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json fills public properties and public fields but not private ones. Unity's
        /// JsonUtility fills fields only, private [SerializeField] fields included.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public int sortingOrder;
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing it, and a null clip throws
        /// NullReferenceException here. Unity logs a warning for a null clip instead.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
    }

    /// <summary>Records what OnGUI draws; a button is pressed when the user's click names its label.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { EngineHost.guiLabels.Add(text); }
        public static void DrawTexture(Rect position, Texture image) { }
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            EngineHost.guiButtons.Add(text);
            if (EngineHost.guiClick != text) return false;
            EngineHost.guiClick = null;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Application.loadedLevelName; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
