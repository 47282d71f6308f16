// The prefab builders for the Resources.Load paths the game instantiates, each with the
// components the code gets from it; pure effects stay blank placeholders. Prefabs that the
// game's objects hold in inspector fields are registered under "Inspector/<name>".
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Registers, under each Resources path, a builder that returns a new object with the
    /// components the game fetches from it. Drops and thrown weapons share two helpers, Pickup and
    /// Thrown, which give each a tag, a sprite renderer, a small box and its behaviour type. Enemy
    /// shots and bodies come from Enemies and Parts. Paths starting with "Inspector/" stand for
    /// prefabs the game holds in inspector fields.
    /// </summary>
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
                // A black image fills the canvas object, and FadePanel is added to that same
                // object.
                go.AddComponent<Image>().color = Color.black;
                go.AddComponent<FadePanel>();
                return go;
            });

            // Drops: they scatter, then fly to the player, who picks them up on touch.
            Resources.Register("Pref/coin", () => Pickup<MoneyObj>("coin"));
            Resources.Register("Pref/enemy/icon/SoulItem", () => Pickup<SoulItem>("SoulItem"));
            Resources.Register("Pref/heatItem", () => Pickup<HealItem>("heatItem"));

            // The player's thrown weapons.
            foreach (var size in new[] { "S", "M", "L" })
                Resources.Register("Pref/atkItem/syuriken" + size, () => Thrown<PlayerSyuriken>("syuriken" + size));
            Resources.Register("Pref/atkItem/sickle", () =>
            {
                var go = Thrown<PlayerSickle>("sickle");
                // Unlike the syuriken, the sickle also gets a Rigidbody2D on top of the shared
                // Thrown shape.
                go.AddComponent<Rigidbody2D>();
                return go;
            });

            // Effects whose Animator the code holds still for a hit stop.
            Resources.Register("Pref/effect/hitEffectA", () =>
            {
                var go = new GameObject("hitEffectA");
                go.AddComponent<Animator>();
                go.AddComponent<HitStopEffect>();
                return go;
            });
            Resources.Register("Pref/effect/slashEffect03", () =>
            {
                var go = new GameObject("slashEffect03");
                go.AddComponent<Animator>();
                return go;
            });

            // Enemy shots and hitboxes; a slash is a normal (dodge-counterable) hit.
            Resources.Register("Pref/enemyBullet/needle", () => Enemies.Bullet("needle", 0.1f, 0.05f, Player.DamageType.range));
            Resources.Register("Pref/enemyBullet/ShockWave", () => Enemies.Bullet("ShockWave", 0.2f, 0.3f, Player.DamageType.range));
            Resources.Register("Pref/enemyBullet/FlashSlash", () => Enemies.Bullet("FlashSlash", 1, 0.3f, Player.DamageType.nromal, false));
            Resources.Register("Inspector/StrongSlash", () => Enemies.Bullet("StrongSlash", 0.5f, 0.4f, Player.DamageType.nromal, false));
            Resources.Register("Inspector/TurretBullet", () => Enemies.Bullet("turretBullet", 0.1f, 0.1f, Player.DamageType.range));
            Resources.Register("Inspector/HumaSyuriken", () => Enemies.Bullet("HumaSyuriken", 0.15f, 0.15f, Player.DamageType.range));
            // Same object name as HumaSyuriken above; only the damage type differs, Homing instead
            // of range.
            Resources.Register("Inspector/HumaSyurikenHoming", () => Enemies.Bullet("HumaSyuriken", 0.15f, 0.15f, Player.DamageType.Homing));
            Resources.Register("Inspector/Scythe", () =>
            {
                var go = new GameObject("scythe");
                go.AddComponent<SpriteRenderer>();
                Parts.Box(go, 0.15f, 0.15f, true);
                // The scythe gets a very light body, with a mass of 0.03.
                go.AddComponent<Rigidbody2D>().mass = 0.03f;
                go.AddComponent<EnemyBulletCustom>();
                return go;
            });
            // The method group itself is the builder, so Enemies.MurasakiBunshin is called each
            // time the path is loaded.
            Resources.Register("Inspector/MurasakiBunshin", Enemies.MurasakiBunshin);
            // Built with a null parent at x 0, y 0; the registered object is the GameObject of the
            // component that Fire returns.
            Resources.Register("Inspector/FireBall", () => Enemies.Fire(null, 0, 0).gameObject);
        }

        static GameObject Pickup<T>(string name) where T : DeathPopItem
        {
            var go = new GameObject(name);
            // Every drop is tagged item and gets a 0.1 box; T must derive from DeathPopItem, so
            // only drop behaviours fit.
            go.tag = "item";
            go.AddComponent<SpriteRenderer>();
            Parts.Box(go, 0.1f, 0.1f, true);
            go.AddComponent<T>();
            return go;
        }

        static GameObject Thrown<T>(string name) where T : MonoBehaviour
        {
            var go = new GameObject(name);
            // Same shape as Pickup, but tagged atkItem with a 0.12 box, and T may be any
            // MonoBehaviour.
            go.tag = "atkItem";
            go.AddComponent<SpriteRenderer>();
            Parts.Box(go, 0.12f, 0.12f, true);
            go.AddComponent<T>();
            return go;
        }
    }
}
