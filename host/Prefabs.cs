// The prefab builders for the Resources.Load paths the game instantiates, each with the
// components the code gets from it; pure effects stay blank placeholders.
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static class Prefabs
    {
        public static void Register()
        {
            foreach (var icon in new[] { "GeatKeeperIcon", "St2BossHpIcon", "St3BossHpIcon", "St4BossHpIcon" })
                Resources.Register("Pref/bossIcon/" + icon, () => new Texture2D { name = icon, width = 64, height = 64 });
            Resources.Register("Pref/FadeCanvas", () =>
            {
                var go = new GameObject("FadeCanvas");
                go.AddComponent<RectTransform>();
                go.AddComponent<Image>().color = Color.black;
                go.AddComponent<FadePanel>();
                return go;
            });
        }
    }
}
