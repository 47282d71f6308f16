// Stand-in for Unity's assets and scenes: Resources.Load (text files under Resources/, prefabs
// from the builders the host registers, blank placeholders otherwise) and SceneManager.LoadScene
// (through the scene builders the host registers). It does no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        /// <summary>
        /// Re-encodes text as UTF-8, so a binary file does not round-trip; Unity gives the file's
        /// raw bytes.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
    }
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { }
    public class Sprite : Object
    {
        /// <summary>
        /// A new blank Texture2D on each read, named after the sprite; Unity returns the texture
        /// the sprite was made from.
        /// </summary>
        public Texture2D texture => new Texture2D { name = name };
        public Rect rect;
        /// <summary>
        /// The pivot is ignored here.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name, rect = rect };
    }
    public class Font : Object { }
    public class AudioClip : Object { public float length; }
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, object> mProps = new Dictionary<string, object>();
        public Shader shader;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var p in source.mProps) mProps[p.Key] = p.Value; }
        public void SetFloat(string name, float v) => mProps[name] = v;
        public float GetFloat(string name) => mProps.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetInt(string name, int v) => mProps[name] = (float)v;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color v) => mProps[name] = v;
        public Color GetColor(string name) => mProps.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetTexture(string name, Texture t) => mProps[name] = t;
        public void SetVector(string name, Vector4 v) => mProps[name] = v;
        /// <summary>
        /// Always true here; Unity checks whether the material's shader has the property.
        /// </summary>
        public bool HasProperty(string name) => true;
        /// <summary>
        /// Keyword calls do nothing here; Unity sets the keyword on the material.
        /// </summary>
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> sBuilders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

        /// <summary>The host registers how the asset at each path (a prefab, or a texture) is built.</summary>
        public static void Register(string path, Func<Object> build) { sBuilders[path] = build; sCache.Clear(); }

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static string FindFile(string path)
        {
            var dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
        }

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            var key = sBuilders.ContainsKey(path) ? path : path + "|" + type?.Name;
            if (sCache.TryGetValue(key, out var hit) && hit != null) return hit;
            return sCache[key] = Make(path, type);
        }

        static Object Make(string path, Type type)
        {
            string file = FindFile(path);
            if (type == typeof(RuntimeAnimatorController) && file != null)
                return RuntimeAnimatorController.Parse(path, File.ReadAllText(file));
            if ((type == null || type == typeof(TextAsset)) && file != null && !sBuilders.ContainsKey(path))
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            if (type == null || type == typeof(GameObject) || type == typeof(Object) || sBuilders.ContainsKey(path))
            {
                // A prefab is an asset: it is never in the scene and gets no messages.
                Frame.sBuildingAsset++;
                try { return sBuilders.TryGetValue(path, out var build) ? build() : new GameObject(Path.GetFileName(path)); }
                finally { Frame.sBuildingAsset--; }
            }
            // When nothing else matches, a type with a parameterless constructor gives a blank
            // object named after the path even with no file; Unity returns null for a missing
            // asset.
            if (typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null && type != typeof(TextAsset))
            {
                var o = (Object)Activator.CreateInstance(type);
                o.name = Path.GetFileName(path);
                return o;
            }
            return null;
        }

        /// <summary>Blank placeholders: the art is not here.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            // Always ten blank objects; Unity returns only those found at the path, possibly none.
            for (int i = 0; i < 10; i++)
            {
                var o = (T)Activator.CreateInstance(typeof(T));
                o.name = Path.GetFileName(path) + "_" + i;
                list.Add(o);
            }
            return list.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool IsValid() => name != null;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        static string sActive;

        /// <summary>The host registers how each scene is built.</summary>
        public static void RegisterScene(string name, Action build) => sBuilders[name] = build;

        public static Scene GetActiveScene() => new Scene { name = sActive };

        /// <summary>As in Unity, the load happens at the end of the frame.</summary>
        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored: Additive acts as Single, since Build unloads the current scene
        /// first.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            if (name == null || !sBuilders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded."); return; }
            Frame.sPendingScene = name;
        }

        /// <summary>Unloads the scene's objects, then builds the named scene.</summary>
        public static void Build(string name)
        {
            if (!sBuilders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded."); return; }
            Frame.UnloadScene();
            sActive = name;
            Console.WriteLine("scene: " + name);
            Frame.Load(sBuilders[name]);
        }
    }
}
