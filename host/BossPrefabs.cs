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
            Resources.Register("Pref/enemyBullet/EnemyBigBullet", () => Bullet("EnemyBigBullet", 0.15f));
            Resources.Register("Pref/boss/St2Lightning", () => Lightning());
            Resources.Register("Pref/boss/St2HorizonLightning", () => HorizonLightning());
            Resources.Register("Pref/boss/St3AfterImage", () => new GameObject("St3AfterImage"));
        }

        /// <summary>An enemy shot: tagged E_Bullet, a trigger and EnemyBullet.</summary>
        public static GameObject Bullet(string name, float radius)
        {
            var go = new GameObject(name);
            go.tag = "E_Bullet";
            go.layer = LayerMask.NameToLayer("Enemy");
            go.AddComponent<SpriteRenderer>();
            var c = go.AddComponent<CircleCollider2D>();
            c.radius = radius;
            c.isTrigger = true;
            go.AddComponent<EnemyBullet>();
            return go;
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

        /// <summary>An enemy body with the children EnemyControll looks up: damagePos, effectPos,
        /// shotPos, atkCol (an enemyAtkCol the clips switch on, reaching 0.3 past atkRange in front: a
        /// positive x scale faces left), the player search areas searchCol and atkRange (search and
        /// range wide); tagged Enemy so the player's attacks hit its box.</summary>
        public static T Body<T>(string name, Transform parent, float x, float y, float w, float h, string controller,
            float search, float range) where T : EnemyControll
        {
            var go = Parts.Obj(name, parent, x, y);
            go.tag = "Enemy";
            go.layer = LayerMask.NameToLayer("Enemy");
            go.AddComponent<SpriteRenderer>();
            Parts.Box(go, w, h, false);
            go.AddComponent<Controller2D>().collisionMask = Parts.Ground;
            Parts.Anim(go, controller);
            Parts.Obj("damagePos", go.transform, 0, h * 0.25f);
            Parts.Obj("effectPos", go.transform, 0, h * 0.6f);
            Parts.Obj("shotPos", go.transform, -w * 0.5f, 0);
            var atk = Parts.Obj("atkCol", go.transform);
            atk.layer = go.layer;
            Parts.Box(atk, range * 0.5f + 0.3f, h, true, -(range * 0.5f + 0.3f) * 0.5f, 0).enabled = false;
            atk.AddComponent<enemyAtkCol>();
            Search("searchCol", go.transform, 0, search, h);
            Search("atkRange", go.transform, 0, range, h);
            return go.AddComponent<T>();
        }

        public static EnemySearch Search(string name, Transform parent, float x, float w, float h)
        {
            var go = Parts.Obj(name, parent, x, 0);
            Parts.Box(go, w, h, true);
            return go.AddComponent<EnemySearch>();
        }
    }
}
