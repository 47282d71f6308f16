// Stand-in for the rest of Unity's core: Debug (one line each to standard output), Application,
// Screen, Cursor, Camera, renderers, AudioSource (one line per clip played), legacy Input and the
// inspector attributes. It does no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        /// <summary>
        /// Prints only the message; Unity logs the exception with its type and stack trace.
        /// </summary>
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e.Message);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static void Quit() { Console.WriteLine("application: quit"); Frame.QuitRequested = true; }
    }

    public struct Resolution { public int width, height; public int refreshRate; }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        /// <summary>
        /// Takes effect at once here; Unity applies a resolution change only after the current
        /// frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    /// <summary>Plain stand-in: keeps its size and maps world points by its position and orthographic size.</summary>
    public partial class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public Color backgroundColor;
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.enabled);
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
    }

    /// <summary>Plain stand-in: keeps the values set, draws nothing.</summary>
    public partial class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        Material mMaterial;
        public Material sharedMaterial;
        public Material material
        {
            get => mMaterial ?? (mMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material { name = "Default" });
            set => mMaterial = value;
        }
        /// <summary>
        /// Always a unit box centred on the transform, whatever the sprite or scale; Unity's bounds
        /// come from the drawn geometry.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
        /// <summary>
        /// True whenever enabled; Unity's isVisible is true only while some camera sees the
        /// renderer.
        /// </summary>
        public bool isVisible => enabled;
    }

    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
        public SpriteDrawMode drawMode;
    }

    /// <summary>Plays nothing: each play prints one line naming the clip.</summary>
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop, mute, playOnAwake;
        [NonSerialized] bool mPlaying;
        public bool isPlaying => mPlaying;
        /// <summary>
        /// mPlaying stays true until Stop or Pause, because nothing plays out; in Unity isPlaying
        /// turns false once a non-looping clip ends.
        /// </summary>
        public void Play() { if (clip != null) { mPlaying = true; Console.WriteLine("sound: " + clip.name); } }
        public void Stop() => mPlaying = false;
        public void Pause() => mPlaying = false;
        /// <summary>
        /// Empty, so after Pause isPlaying stays false; Unity's UnPause resumes the clip and
        /// isPlaying is true again.
        /// </summary>
        public void UnPause() { }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Console.WriteLine("sound: " + c.name); }
    }
    public class AudioListener : Behaviour { public static float volume = 1; }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    /// <summary>One keyboard state, set by the host each frame; no mouse, no pad.</summary>
    public static class Input
    {
        static HashSet<KeyCode> sHeld = new HashSet<KeyCode>(), sPrev = new HashSet<KeyCode>();

        /// <summary>The host sets the keys held for the next frame.</summary>
        public static void SetKeys(IEnumerable<KeyCode> keys) => sHeld = new HashSet<KeyCode>(keys);
        internal static void EndFrame() => sPrev = new HashSet<KeyCode>(sHeld);

        public static bool GetKey(KeyCode k) => sHeld.Contains(k);
        public static bool GetKeyDown(KeyCode k) => sHeld.Contains(k) && !sPrev.Contains(k);
        public static bool GetKeyUp(KeyCode k) => !sHeld.Contains(k) && sPrev.Contains(k);
        public static bool anyKey => sHeld.Count > 0;
        public static bool anyKeyDown => sHeld.Any(k => !sPrev.Contains(k));
        public static bool GetMouseButton(int b) => false;
        public static bool GetMouseButtonDown(int b) => false;
        public static bool GetMouseButtonUp(int b) => false;
        public static Vector3 mousePosition => Vector3.zero;
        /// <summary>No virtual buttons are set up here.</summary>
        public static bool GetButtonDown(string name) => false;
        public static bool GetButton(string name) => false;
        public static float GetAxis(string name) => 0;
        public static float GetAxisRaw(string name) => 0;
    }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle { public int fontSize; public GUIStyleState normal = new GUIStyleState(); }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteAlways : Attribute { }
}
