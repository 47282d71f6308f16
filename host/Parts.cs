// Scene parts that every scene shares, built by the same code for each scene.
using UnityEngine;

namespace GameHost
{
    public static class Parts
    {
        /// <summary>SoundManager with its BGM and SE players; clip lists cover every index played.</summary>
        public static SoundManager Sound()
        {
            var go = new GameObject("SoundManager");
            var sm = go.AddComponent<SoundManager>();
            Player(go, "BGM", "bgm", 8);
            Player(go, "SE", "se", 64);
            return sm;
        }

        static void Player(GameObject parent, string name, string clip, int count)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.AddComponent<AudioSource>();
            var sp = go.AddComponent<SoundPlayer>();
            for (int i = 0; i < count; i++) sp.audioClipList.Add(new AudioClip { name = clip + i });
        }
    
        /// <summary>TextManager with a font for each language.</summary>
        public static TextManager Text()
        {
            var tm = new GameObject("TextManager").AddComponent<TextManager>();
            tm.mJpFont = Resources.Load<TMPro.TMP_FontAsset>("Font/jp");
            tm.mEnFont = Resources.Load<TMPro.TMP_FontAsset>("Font/en");
            tm.mChFont = Resources.Load<TMPro.TMP_FontAsset>("Font/ch");
            return tm;
        }
    
        /// <summary>The BGM and SE volume rows of the option screen.</summary>
        public static SoundOption SoundOption(Transform parent)
        {
            var so = Ui("SoundOption", parent).AddComponent<SoundOption>();
            so.mBGMobj = Ui("BGM", so.transform);
            so.mSEobj = Ui("SE", so.transform);
            so.mBGMSlider = Ui("Slider", so.mBGMobj.transform).AddComponent<UnityEngine.UI.Slider>();
            so.mSESlider = Ui("Slider", so.mSEobj.transform).AddComponent<UnityEngine.UI.Slider>();
            so.mText = new[] { Label("Label", so.mBGMobj.transform, "BGM"), Label("Label", so.mSEobj.transform, "SE") };
            return so;
        }

        /// <summary>A UI object: a RectTransform under the parent.</summary>
        public static GameObject Ui(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static TMPro.TextMeshProUGUI Label(string name, Transform parent, string text)
        {
            var t = Ui(name, parent).AddComponent<TMPro.TextMeshProUGUI>();
            t.text = text;
            return t;
        }
    }
}
