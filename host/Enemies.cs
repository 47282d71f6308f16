// Enemy builders any stage scene can call: each makes one enemy kind with the components and
// children EnemyControll and its AI look up (a sprite, a box on the Ground mask, Controller2D, an
// Animator from src/Resources/Anim, tag and layer Enemy, damagePos, effectPos, atkCol, bodyColl,
// searchCol, atkRange, shotPos). x and y are local to the parent; an enemy stands with its feet
// at y - h/2. A positive x scale faces left, as the player does, so "front" is at negative local x.
using UnityEngine;

namespace GameHost
{
    public static class Enemies
    {
        /// <summary>EnemyManager with the prefabs its enemies and gimmicks instantiate (thrown scythe,
        /// turret shot, fire wisp).</summary>
        public static EnemyManager Manager()
        {
            var em = Parts.Add<EnemyManager>("EnemyManager", null);
            em.mAtkItemScythe = Resources.Load<GameObject>("Inspector/Scythe");
            em.mFixdTurretBullet = Resources.Load<GameObject>("Inspector/TurretBullet");
            em.mFireBallPref = Resources.Load<GameObject>("Inspector/FireBall");
            return em;
        }

        /// <summary>The parts every enemy has. atkCol starts off where an animation switches it on.</summary>
        public static GameObject Body(string name, Transform parent, float x, float y, float w, float h, string anim, bool atkOn)
        {
            var go = Parts.Obj(name, parent, x, y);
            go.tag = "Enemy";
            go.layer = LayerMask.NameToLayer("Enemy");
            go.AddComponent<SpriteRenderer>();
            Parts.Box(go, w, h, false);
            go.AddComponent<Controller2D>().collisionMask = Parts.Ground;
            Parts.Anim(go, anim);
            Parts.Obj("damagePos", go.transform, 0, h * 0.3f);
            Parts.Obj("effectPos", go.transform, 0, h * 0.6f);
            Hitbox("atkCol", go, w + 0.1f, h, -0.05f).enabled = atkOn;
            Hitbox("bodyColl", go, w * 0.8f, h * 0.8f, 0);
            return go;
        }

        static BoxCollider2D Hitbox(string name, GameObject enemy, float w, float h, float ox)
        {
            var go = Parts.Obj(name, enemy.transform);
            go.AddComponent<enemyAtkCol>();
            return Parts.Box(go, w, h, true, ox, 0);
        }

        /// <summary>Life shown as blocks over the enemy (hpPos, one child a point): sets mSetLife too.</summary>
        static T Life<T>(T ai, int life) where T : EnemyControll
        {
            ai.mSetLife = life;
            var hp = Parts.Obj("hpPos", ai.transform, 0, 0.3f);
            for (int i = 0; i < life; i++) Parts.Obj("block" + i, hp.transform, i * 0.05f, 0).AddComponent<SpriteRenderer>();
            hp.AddComponent<enemyHPBlockManager>();
            return ai;
        }

        /// <summary>A player sensor around the enemy: searchCol (sight) or atkRange (reach).</summary>
        public static EnemySearch Search(GameObject enemy, string name, float w, float h, float x = 0)
        {
            var go = Parts.Obj(name, enemy.transform, x);
            Parts.Box(go, w, h, true);
            return go.AddComponent<EnemySearch>();
        }

        /// <summary>Patrols between leftPos and rightPos (local x offsets) and hurts on contact.</summary>
        public static EnemyAILeftRight LeftRight(Transform parent, float x, float y, float left = -0.6f, float right = 0.6f)
        {
            var go = Body("EnemyLeftRight", parent, x, y, 0.25f, 0.25f, "LeftRight", true);
            Search(go, "searchCol", 2, 0.6f);
            Parts.Obj("leftPos", go.transform, left, 0);
            Parts.Obj("rightPos", go.transform, right, 0);
            var ai = Life(go.AddComponent<EnemyAILeftRight>(), 2);
            ai.mEyeMoveMode = EnemyAILeftRight.EyeMode.Range;
            ai.mMoveSpeed = 0.5f;
            return ai;
        }

        /// <summary>Sees the player, winds up and dashes into it.</summary>
        public static EnemyAIEye Eye(Transform parent, float x, float y)
        {
            var go = Body("EnemyEye", parent, x, y, 0.25f, 0.25f, "Eye", false);
            Search(go, "searchCol", 3, 0.8f);
            Search(go, "atkRange", 1.2f, 0.4f);
            return Life(go.AddComponent<EnemyAIEye>(), 3);
        }

        /// <summary>Hovers and shoots needles at the player from shotPos.</summary>
        public static EnemyAIFly Fly(Transform parent, float x, float y)
        {
            var go = Body("EnemyFly", parent, x, y, 0.25f, 0.25f, "Fly", false);
            Search(go, "searchCol", 4, 3);
            Search(go, "atkRange", 3, 3);
            Parts.Obj("shotPos", go.transform, -0.15f, 0);
            var ai = Life(go.AddComponent<EnemyAIFly>(), 2);
            ai.mBulletSpeed = 1.5f;
            return ai;
        }

        /// <summary>Throws scythes in an arc (EnemyManager.mAtkItemScythe) from shotPos.</summary>
        public static EnemyThrow Thrower(Transform parent, float x, float y)
        {
            var go = Body("EnemyThrow", parent, x, y, 0.2f, 0.4f, "Throw", false);
            Search(go, "searchCol", 3, 1);
            Parts.Obj("shotPos", go.transform, -0.12f, 0.15f);
            var ai = Life(go.AddComponent<EnemyThrow>(), 3);
            ai.AtkWaitStateSecond = 1.5f;
            ai.minThrowPowerX = 0.05f; ai.maxThrowPowerX = 0.06f;
            ai.minThrowPowerY = 0.08f; ai.maxThrowPowerY = 0.1f;
            ai.mBulletLife = 3;
            return ai;
        }

        /// <summary>A fixed turret that fires straight shots (EnemyManager.mFixdTurretBullet).</summary>
        public static EnemyTurret Turret(Transform parent, float x, float y)
        {
            var go = Body("EnemyTurret", parent, x, y, 0.25f, 0.25f, "Turret", false);
            Search(go, "searchCol", 4, 1);
            Parts.Obj("shotPos", go.transform, -0.15f, 0);
            var ai = Life(go.AddComponent<EnemyTurret>(), 3);
            ai.mBulletSpeed = 2;
            return ai;
        }

        /// <summary>Sleeps until it sees the player, then chases it and lunges from atkRange.</summary>
        public static EnemyDog Dog(Transform parent, float x, float y)
        {
            var go = Body("EnemyDog", parent, x, y, 0.3f, 0.25f, "Dog", false);
            Search(go, "searchCol", 3, 1);
            Search(go, "atkRange", 0.8f, 0.4f);
            return Life(go.AddComponent<EnemyDog>(), 3);
        }

        /// <summary>Rolls at the player once it sees it, never turning; it hurts on contact.</summary>
        public static EnemyWheel Wheel(Transform parent, float x, float y)
        {
            var go = Body("EnemyWheel", parent, x, y, 0.25f, 0.25f, "Wheel", true);
            Search(go, "searchCol", 3, 0.6f);
            return Life(go.AddComponent<EnemyWheel>(), 1);
        }

        /// <summary>Winds up and charges at the player for ATK_TIME; its arm (the Armor mode's) is hidden.</summary>
        public static EnemyBoar Boar(Transform parent, float x, float y)
        {
            var go = Body("EnemyBoar", parent, x, y, 0.4f, 0.3f, "Boar", false);
            Search(go, "searchCol", 3, 1);
            Parts.Obj("arm", go.transform);
            var ai = Life(go.AddComponent<EnemyBoar>(), 3);
            ai.ATK_TIME = 1;
            return ai;
        }

        /// <summary>Stands facing left and throws scythes in arcs (EnemyManager.mAtkItemScythe) at the player in front.</summary>
        public static EnemySickleMachine SickleMachine(Transform parent, float x, float y)
        {
            var go = Body("EnemySickleMachine", parent, x, y, 0.3f, 0.3f, "SickleMachine", false);
            Search(go, "searchCol", 3, 1.2f, -1.2f);
            Parts.Obj("shotPos", go.transform, -0.15f, 0.1f);
            var ai = Life(go.AddComponent<EnemySickleMachine>(), 3);
            ai.minThrowPowerX = 0.05f; ai.maxThrowPowerX = 0.06f;
            ai.minThrowPowerY = 0.08f; ai.maxThrowPowerY = 0.1f;
            return ai;
        }

        /// <summary>
        /// EnemyAIMurasaki, the boss of stage 1 (as the gatekeeper) and of stage 4. Its markers are
        /// made beside it under the parent, at the arena's sides (left, right: local x), with the
        /// kill fade (BossKillFade on a Volume with Color Adjustments and Depth Of Field). Its
        /// homing shuriken hurts with homingType (stage 4's Homing type resets the boss on a hit).
        /// </summary>
        public static EnemyAIMurasaki Murasaki(Transform parent, string name, float x, float y, float left, float right, Player.DamageType homingType)
        {
            var go = Body(name, parent, x, y, 0.25f, 0.5f, "Murasaki", false);
            Search(go, "searchCol", right - left + 2, 2);
            Search(go, "atkRange", 0.8f, 0.5f);
            Parts.Obj("shotPos", go.transform, -0.15f, 0.05f);
            go.AddComponent<GhostSprites>();
            var boss = go.AddComponent<EnemyAIMurasaki>();
            boss.mSetLife = 6;
            boss.mShotAtkRatio = 2;
            boss.mBulletSpeed = 1.5f;
            boss.mBulletCounterCount = new[] { 1, 3 };
            boss.mCenterPosObj = Parts.Obj("center", go.transform);
            boss.mGroundPos = Parts.Obj("groundPos", go.transform, 0, -0.2f);
            boss.mLeftSidePos = Parts.Obj(name + "SideLeft", parent, left, y);
            boss.mRightSidePos = Parts.Obj(name + "SideRight", parent, right, y);
            boss.mFlashSlashLeftSidePos = Parts.Obj(name + "FlashLeft", parent, left, y);
            boss.mFlashSlashRightSidePos = Parts.Obj(name + "FlashRight", parent, right, y);
            boss.mBunshinLeftPos = Parts.Obj(name + "BunshinLeft", parent, left + 0.5f, y);
            boss.mBunshinRightPos = Parts.Obj(name + "BunshinRight", parent, right - 0.5f, y);
            boss.mGravityAirPos = Parts.Obj(name + "AirPos", parent, (left + right) / 2, y + 1);
            boss.mAirStep = Parts.Obj(name + "AirStep", parent, right, y - 0.3f);
            boss.mAirStep.SetActive(false);
            boss.mHumaSyurikenObj = Resources.Load<GameObject>("Inspector/HumaSyuriken" + (homingType == Player.DamageType.Homing ? "Homing" : ""));
            boss.mBunshin = Resources.Load<GameObject>("Inspector/MurasakiBunshin");
            boss.mStrongSlashsPref = new[] { Resources.Load<GameObject>("Inspector/StrongSlash"), Resources.Load<GameObject>("Inspector/StrongSlash") };

            boss.mBossKillFade = Parts.BossKillFade(parent);
            return boss;
        }

        /// <summary>A ninja that waits (blinking) and, once the player comes close, winds up and
        /// slashes: atkCol reaches forward and is on while "Atk" plays.</summary>
        public static E_Ninja Ninja(Transform parent, float x, float y)
        {
            var go = Body("EnemyNinja", parent, x, y, 0.2f, 0.4f, "Ninja", false);
            var slash = go.transform.Find("atkCol").GetComponent<BoxCollider2D>();
            slash.size = new Vector2(0.5f, 0.4f);
            slash.offset = new Vector2(-0.25f, 0);
            Search(go, "searchCol", 1.2f, 0.6f);
            var ai = Life(go.AddComponent<E_Ninja>(), 3);
            ai.AtkWaitStateSecond = 0;  // E_Ninja never counts its wait down: only 0 lets it attack
            return ai;
        }

        /// <summary>A bamboo: Enemey_Bumboo's own empty FixedUpdate keeps its AI from running, so
        /// it stands where it is put (feet at y - 0.25) and hurts on contact.</summary>
        public static Enemey_Bumboo Bumboo(Transform parent, float x, float y)
        {
            var go = Body("EnemyBumboo", parent, x, y, 0.2f, 0.5f, null, true);
            Search(go, "searchCol", 2, 1);
            return Life(go.AddComponent<Enemey_Bumboo>(), 2);
        }

        /// <summary>A fire wisp that floats after the player it sees and burns on contact; its
        /// bodyColl's touch makes it recoil. Also the prefab "Inspector/FireBall".</summary>
        public static EnemyAiFire Fire(Transform parent, float x, float y)
        {
            var go = Body("EnemyFire", parent, x, y, 0.2f, 0.2f, null, true);
            Search(go, "searchCol", 2.4f, 1.6f);
            var ai = Life(go.AddComponent<EnemyAiFire>(), 2);
            ai.mFireMoveType = EnemyAiFire.MoveType.Tracking;
            ai.mMoveSpeed = 0.5f;
            return ai;
        }

        // ---- prefabs (registered by Prefabs) ----
        /// <summary>An enemy shot: EnemyBullet on a trigger box, tag E_Bullet.</summary>
        public static GameObject Bullet(string name, float w, float h, Player.DamageType type, bool sound = true)
        {
            var go = new GameObject(name);
            go.tag = "E_Bullet";
            go.AddComponent<SpriteRenderer>();
            Parts.Box(go, w, h, true);
            var b = go.AddComponent<EnemyBullet>();
            b.mDamageType = type;
            b.OnPlaySE = sound;
            return go;
        }

        /// <summary>The boss's shadow clone: one flash slash, then it vanishes.</summary>
        public static GameObject MurasakiBunshin()
        {
            var go = Body("MurasakiBunshin", null, 0, 0, 0.25f, 0.5f, "MurasakiBunshin", false);
            Search(go, "searchCol", 4, 2);
            Parts.Obj("shotPos", go.transform, -0.15f, 0.05f);
            go.AddComponent<EnemyAIMurasakiBunshin>().mSetLife = 3;
            return go;
        }
    }
}
