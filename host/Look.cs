// `look`: prints each active text and slider (object path, position and text or value), then each active object that has a
// sprite or a collider, with its position, and the player's life, SP and money.
using System.IO;
using System.Linq;
using UnityEngine;

namespace GameHost
{
    public static class Look
    {
        public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        public static void Print(TextWriter output)
        {
            output.WriteLine("-- texts --");
            foreach (var t in Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.enabled))
                output.WriteLine(PathOf(t.transform) + " " + (Vector2)t.transform.position + ": " + t.text);
            foreach (var t in Object.FindObjectsOfType<TMPro.TextMeshProUGUI>().Where(t => t.enabled))
                output.WriteLine(PathOf(t.transform) + " " + (Vector2)t.transform.position + ": " + t.text);
            foreach (var sl in Object.FindObjectsOfType<UnityEngine.UI.Slider>())
                output.WriteLine(PathOf(sl.transform) + " " + (Vector2)sl.transform.position + ": " + sl.value.ToString("0.00"));
            output.WriteLine("-- objects --");
            foreach (var go in Object.FindObjectsOfType<GameObject>())
                if (go.GetComponent<SpriteRenderer>() != null || go.GetComponent<Collider2D>() != null)
                    output.WriteLine(PathOf(go.transform) + " " + (Vector2)go.transform.position);
            var player = Object.FindObjectOfType<Player>();
            if (player != null)
                output.WriteLine("player: life " + player.GetLife() + ", SP " + player.mSkill.GetCurent() + ", money " + player.GetParam().GetMoney());
        }
    }
}
