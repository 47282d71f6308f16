// The stage3 scene (Stage2Manager, stage 3): from checkpoint 0 (x 0) right, a ninja, a bamboo and
// a fire wisp (under the EnemyManager), the rest area with checkpoint 1 (x 10), the super-armour
// boss's room (x 12 to 18), past its end door a warp (WarpZone, Up) to the far room (camera room 1)
// and there the gate (StageGate, Up) to stage4.
using UnityEngine;

namespace GameHost
{
    public static class Stage3
    {
        public static void Build()
        {
            var stage = Stage2.Stage(3, -1, 0.2f);
            var map = Parts.Obj("Map", null);
            Parts.Block("floor", map.transform, 13.5f, -0.5f, 31, 1);
            Parts.Block("wallLeft", map.transform, -1.9f, 1.5f, 0.2f, 4);
            Parts.Block("wallMiddle", map.transform, 20.5f, 1.5f, 0.2f, 4);
            Parts.Block("wallRight", map.transform, 28.9f, 1.5f, 0.2f, 4);

            var enemies = Object.FindObjectOfType<EnemyManager>().transform;
            Enemies.Ninja(enemies, 2, 0.2f);
            Enemies.Bumboo(enemies, 3.5f, 0.25f);
            Enemies.Fire(enemies, 5, 0.5f);

            Parts.RestArea(map.transform, 1, 10, 0.3f);
            stage.mChackPoints = new[] { Parts.CheckPoint(map.transform, 0, 0, 0.2f), Parts.CheckPoint(map.transform, 1, 10, 0.2f) };

            BossRoom(map.transform, 15);

            var camera = Object.FindObjectOfType<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
            var warp = Parts.Add<WarpZone>("WarpZone", map.transform, 20.2f, 0.5f);
            Parts.Box(warp.gameObject, 0.4f, 1, true);
            warp.gameObject.AddComponent<SpriteRenderer>();
            warp.mTarget = Parts.Obj("warpTarget", map.transform, 25, 0.2f);
            warp.mProCamera2D = camera;
            warp.mProCameraRooms = camera.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRooms>();
            warp.mProCameraNumericBoundarise = camera.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>();

            var gate = Parts.Add<StageGate>("StageGate", map.transform, 28.55f, 0.5f);
            Parts.Box(gate.gameObject, 0.4f, 1, true);
            gate.gameObject.AddComponent<SpriteRenderer>();
            gate.mSceneName = StageGate.SceneName.Stage4;
        }

        /// <summary>The super-armour boss's room: the start door shuts behind the player; two seconds
        /// after the boss dies the end door opens.</summary>
        static void BossRoom(Transform map, float x)
        {
            var room = Parts.Obj("BossRoom", map, x, 0);
            var manager = room.AddComponent<BossStage3Manager>();
            Parts.Box(room, 4.3f, 2, true, 0.65f, 1);
            manager.mStartDoor = Stage2.Door("startDoor", room.transform, -3);
            manager.mEndDoor = Stage2.Door("endDoor", room.transform, 3);
            manager.mStartPos = Parts.Obj("bossStartPos", room.transform, 2, 0.3f);
            manager.mPoper = Parts.Add<EnemyPoper>("EnemyPoper", room.transform, 0, 1.5f);
            var boss = Boss(room.transform, Parts.BossKillFade(room.transform));
            manager.mBossObj = boss.gameObject;
            Stage2.Timeline(room.transform, -2.4f, new[] { room }, new[] { "BattleStart" });
        }

        /// <summary>EnemySt2SuperArmor: chases, melees and backsteps; as its life falls it backsteps into
        /// a tackle, then melees twice and leaps onto the player with shockwaves. Its shield ("arm")
        /// stays off.</summary>
        static EnemySt2SuperArmor Boss(Transform room, BossKillFade fade)
        {
            var boss = BossPrefabs.Body<EnemySt2SuperArmor>("St3Boss", room, 2, 0.3f, 0.4f, 0.6f, "St2SuperArmor", 12, 0.8f);
            Parts.Obj("arm", boss.transform).AddComponent<SpriteRenderer>();
            boss.mSetLife = 20;
            boss.mMoveSpeed = 0.8f;
            boss.ATK_TIME = 1;
            boss.mPressPos = Parts.Obj("pressPos", room, 0, 0);
            boss.mAfterImage = Resources.Load<GameObject>("Pref/boss/St3AfterImage");
            boss.mBossKillFade = fade;
            return boss;
        }
    }
}
