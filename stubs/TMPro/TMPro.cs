// Stand-in for TextMesh Pro (namespace TMPro): the text component keeps its text, font and colour
// (through UnityEngine.UI.Graphic); the font asset is a placeholder. It does no rendering.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>Placeholder font: Resources.Load gives one named after the path.</summary>
    public class TMP_FontAsset : Object
    {
        public TMP_FontAsset() { }
    }

    public class TextMeshProUGUI : Graphic
    {
        [SerializeField] string mText = "";
        public string text { get => mText; set => mText = value ?? ""; }
        public TMP_FontAsset font;
    }
}
