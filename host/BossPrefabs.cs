// The prefabs the bosses of stages 2 to 4 instantiate (their inspector references and the paths
// only they load), each with the components the code gets from it, and the enemy body the bosses
// share; pure effects stay blank placeholders.
using UnityEngine;

namespace GameHost
{
    public static class BossPrefabs
    {
        public static void Register()
        {
            Resources.Register("Pref/enemyBullet/EnemyBigBullet", () => Enemies.Bullet("EnemyBigBullet", 0.3f, 0.3f, Player.DamageType.range));
            Resources.Register("Pref/boss/St2Lightning", () => Lightning());
            Resources.Register("Pref/boss/St2HorizonLightning", () => HorizonLightning());
            Resources.Register("Pref/boss/St3AfterImage", () => new GameObject("St3AfterImage"));
        }

        /// <summary>A strike of the stage-2 boss: a tall bolt whose collider the clip switches on
        /// after a short warning. The rigidbody passes the bolt's trigger messages to the root.</summary>
        static GameObject Lightning()
        {
            var go = new GameObject("St2Lightning");
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<St2BossLightning>();
            Parts.Anim(go, "St2Lightning");
            Parts.Box(Parts.Obj("bolt", go.transform), 0.3f, 1.6f, true).enabled = false;
            return go;
        }

        /// <summary>The stage-2 boss's sweeping bolt (St2BossWip): reaches 4.4 to the left of its
        /// origin, or to the right when flipped.</summary>
        static GameObject HorizonLightning()
        {
            var go = new GameObject("St2HorizonLightning");
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<St2BossWip>();
            Parts.Anim(go, "St2Wip");
            Parts.Box(Parts.Obj("bolt", go.transform), 4.4f, 0.3f, true, -2.2f, 0).enabled = false;
            return go;
        }

        /// <summary>A boss body: the parts every enemy has (Enemies.Body), shotPos, and the player
        /// search areas searchCol and atkRange (search and range wide); its atkCol, which the clips
        /// switch on, reaches 0.3 past atkRange in front (a positive x scale faces left).</summary>
        public static T Body<T>(string name, Transform parent, float x, float y, float w, float h, string controller,
            float search, float range) where T : EnemyControll
        {
            var go = Enemies.Body(name, parent, x, y, w, h, controller, false);
            Parts.Obj("shotPos", go.transform, -w * 0.5f, 0);
            var atk = go.transform.Find("atkCol").GetComponent<BoxCollider2D>();
            atk.size = new Vector2(range * 0.5f + 0.3f, h);
            atk.offset = new Vector2(-atk.size.x * 0.5f, 0);
            Enemies.Search(go, "searchCol", search, h);
            Enemies.Search(go, "atkRange", range, h);
            return go.AddComponent<T>();
        }
    }
}
