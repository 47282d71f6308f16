// Stand-in for Unity's uGUI components (UnityEngine.UI) that src/ uses: Graphic, Image, Text,
// Slider, CanvasScaler and GridLayoutGroup. They keep the values set on them.
// It does no rendering.
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>Base of everything drawn on a canvas: keeps its colour, draws nothing.</summary>
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color mColor = Color.white;
        public virtual Color color { get => mColor; set => mColor = value; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        [SerializeField] string mText = "";
        public string text { get => mText; set => mText = value ?? ""; }
    }

    /// <summary>A value kept within [minValue, maxValue] (whole numbers if asked).</summary>
    public class Slider : MonoBehaviour
    {
        [SerializeField] float mMin = 0, mMax = 1, mValue = 0;
        public bool wholeNumbers;
        public float minValue { get => mMin; set { mMin = value; this.value = mValue; } }
        public float maxValue { get => mMax; set { mMax = value; this.value = mValue; } }
        public float value
        {
            get => mValue;
            set
            {
                float v = Mathf.Clamp(value, mMin, mMax);
                mValue = wholeNumbers ? Mathf.Round(v) : v;
            }
        }
    }

    /// <summary>Keeps its scale factor; does no scaling.</summary>
    public class CanvasScaler : MonoBehaviour
    {
        public float scaleFactor = 1;
    }

    /// <summary>Only a class for `using static`: src/ uses nothing of it; does no layout.</summary>
    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
