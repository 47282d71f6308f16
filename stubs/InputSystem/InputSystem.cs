// Stand-in for Unity's Input System package (UnityEngine.InputSystem): InputAction, InputActionAsset
// and PlayerInput. Actions read the one keyboard state the host sets, through the core's legacy
// UnityEngine.Input; bindings of other devices (pads, mouse) never fire. It does no rendering.
// The actions asset is plain text (see InputActionAsset.FromText), e.g. src/Resources/Input/PlayerInput.txt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public class InputAction
    {
        /// <summary>Bound keys; a part ("up", "down", "left", "right") is set for 2D composite keys.</summary>
        readonly List<(string part, KeyCode key)> mKeys = new List<(string, KeyCode)>();
        bool mEnabled;

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled => mEnabled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value,
            string binding = null, string interactions = null, string processors = null, string expectedControlType = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null) AddBinding(null, binding);
        }

        /// <summary>Adds a control path such as "&lt;Keyboard&gt;/leftArrow"; part names a 2D composite direction.</summary>
        public void AddBinding(string part, string path)
        {
            foreach (var k in KeysOf(path)) mKeys.Add((part, k));
        }

        public void Enable() => mEnabled = true;
        public void Disable() => mEnabled = false;

        /// <summary>A press edge this frame (the Press interaction and buttons fire on key down).</summary>
        public bool triggered => WasPressedThisFrame();
        public bool WasPressedThisFrame() => mEnabled && mKeys.Any(b => Input.GetKeyDown(b.key));
        public bool WasReleasedThisFrame() => mEnabled && mKeys.Any(b => Input.GetKeyUp(b.key));
        public bool IsPressed() => mEnabled && mKeys.Any(b => Input.GetKey(b.key));

        /// <summary>Vector2: (right - left, up - down) from held keys; float: 1 while a bound key is held.</summary>
        public T ReadValue<T>() where T : struct
        {
            if (typeof(T) == typeof(Vector2))
                return (T)(object)new Vector2(Held("right") - Held("left"), Held("up") - Held("down"));
            if (typeof(T) == typeof(float))
                return (T)(object)(IsPressed() ? 1f : 0f);
            return default;
        }

        float Held(string part) => mEnabled && mKeys.Any(b => b.part == part && Input.GetKey(b.key)) ? 1 : 0;

        /// <summary>"&lt;Keyboard&gt;/z" gives KeyCode.Z (names match case-insensitively); "anyKey" or "*" gives
        /// every keyboard key; other devices give nothing.</summary>
        static IEnumerable<KeyCode> KeysOf(string path)
        {
            const string kb = "<Keyboard>/";
            if (!path.StartsWith(kb, StringComparison.OrdinalIgnoreCase)) return new KeyCode[0];
            var control = path.Substring(kb.Length);
            if (control == "*" || control.Equals("anyKey", StringComparison.OrdinalIgnoreCase))
                return ((KeyCode[])Enum.GetValues(typeof(KeyCode))).Where(k => k != KeyCode.None && k < KeyCode.Mouse0);
            if (control.Equals("enter", StringComparison.OrdinalIgnoreCase)) return new[] { KeyCode.Return };
            if (Enum.TryParse(control, true, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key)) return new[] { key };
            throw new FormatException("Unknown keyboard control: " + path);
        }
    }

    /// <summary>The game's named actions, read from a text file with one action per line:
    /// <code>Name Type binding ...</code> where Type is Value, Button or PassThrough and each binding is a
    /// control path, or part=path for a 2D composite (parts up, down, left, right). Blank lines and lines
    /// starting with # are skipped.</summary>
    public class InputActionAsset : Object
    {
        readonly Dictionary<string, InputAction> mActions = new Dictionary<string, InputAction>(StringComparer.OrdinalIgnoreCase);

        public InputAction this[string actionName] =>
            mActions.TryGetValue(actionName, out var a) ? a : throw new KeyNotFoundException("No input action named " + actionName);

        public IEnumerable<InputAction> actions => mActions.Values;

        public void Enable() { foreach (var a in mActions.Values) a.Enable(); }

        public static InputActionAsset FromText(string text)
        {
            var asset = new InputActionAsset();
            foreach (var raw in text.Split('\n'))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2) throw new FormatException("Input action line needs a name and a type: " + line);
                var action = new InputAction(words[0], (InputActionType)Enum.Parse(typeof(InputActionType), words[1], true));
                foreach (var b in words.Skip(2))
                {
                    int eq = b.IndexOf('=');
                    action.AddBinding(eq < 0 ? null : b.Substring(0, eq).ToLowerInvariant(), eq < 0 ? b : b.Substring(eq + 1));
                }
                asset.mActions[action.name] = action;
            }
            return asset;
        }

        /// <summary>Reads the asset from a TextAsset under Resources/ (null when there is no such file).</summary>
        public static InputActionAsset Load(string resourcePath)
        {
            var t = Resources.Load<TextAsset>(resourcePath);
            if (t == null) return null;
            var asset = FromText(t.text);
            asset.name = resourcePath;
            return asset;
        }
    }

    /// <summary>Holds the player's actions, all enabled. The host may set actions; otherwise they are
    /// loaded from actionsPath under Resources/ on first use.</summary>
    public class PlayerInput : MonoBehaviour
    {
        public string actionsPath = "Input/PlayerInput";
        InputActionAsset mActions;

        public InputActionAsset actions
        {
            get
            {
                if (mActions == null) actions = InputActionAsset.Load(actionsPath);
                return mActions;
            }
            set { mActions = value; if (value != null) value.Enable(); }
        }
    }
}

namespace UnityEngine.InputSystem.UI
{
    /// <summary>Stand-in for the UI input module; nothing in src/ calls it, it only gives the namespace.</summary>
    public class InputSystemUIInputModule : MonoBehaviour { }
}
