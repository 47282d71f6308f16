// The stage4 scene (Stage2Manager, stage 4): checkpoints, a rest area and the last boss's room
// (x 5 to 11): walking in opens Murasaki's conversation, then the fight; once the boss is down and
// the kill fade is over, the closing conversation, then the fade to "ending".
using UnityEngine;

namespace GameHost
{
    public static class Stage4
    {
        public static void Build()
        {
            var stage = Stage2.Stage(4, -1, 0.2f);
            Parts.Conversation(Object.FindObjectOfType<CanvasRoot>().transform);
            var map = Parts.Obj("Map", null);
            Parts.Block("floor", map.transform, 4.5f, -0.5f, 13, 1);
            Parts.Block("wallLeft", map.transform, -1.9f, 1.5f, 0.2f, 4);
            Parts.Block("wallRight", map.transform, 11.1f, 1.5f, 0.2f, 4);

            Parts.RestArea(map.transform, 1, 2.5f, 0.3f);
            stage.mChackPoints = new[] { Parts.CheckPoint(map.transform, 0, 0, 0.2f), Parts.CheckPoint(map.transform, 1, 2.5f, 0.2f) };

            var room = Parts.Obj("BossRoom", map.transform, 8, 0);
            var manager = room.AddComponent<BossStageLastManager>();
            manager.mParticleWall = Parts.Obj("particleWall", room.transform, 2.9f, 1);
            manager.mParticleWall.AddComponent<SpriteRenderer>();
            manager.mBossKillFade = Parts.BossKillFade(room.transform);
            manager.mBossObj = LastBoss(room.transform, 2, 0.25f, -2.8f, 2.8f, manager.mBossKillFade).gameObject;
            // The boss notices the player (Find) as the conversation opens; the fight starts after it.
            Stage2.Timeline(room.transform, -2.4f, new[] { room, manager.mBossObj }, new[] { "BattleStart", "Find" });
        }

        /// <summary>EnemyAIMurasaki as the last boss, with its arena markers between left and right
        /// (local x in the room). To be replaced by Enemies.Murasaki (stage 1's builder, the same boss)
        /// once both are in one tree; the prefab paths are that builder's.</summary>
        static EnemyAIMurasaki LastBoss(Transform room, float x, float y, float left, float right, BossKillFade fade)
        {
            var boss = BossPrefabs.Body<EnemyAIMurasaki>("Murasaki", room, x, y, 0.25f, 0.5f, "Murasaki", right - left + 2, 0.8f);
            var go = boss.gameObject;
            var body = Parts.Obj("bodyColl", go.transform);
            body.layer = go.layer;
            Parts.Box(body, 0.2f, 0.4f, true);
            body.AddComponent<enemyAtkCol>();
            go.transform.Find("shotPos").localPosition = new Vector3(-0.15f, 0.05f, 0);
            go.AddComponent<GhostSprites>();
            boss.mSetLife = 20;
            boss.mShotAtkRatio = 2;
            boss.mBulletSpeed = 1.5f;
            boss.mBulletCounterCount = new[] { 1, 3 };
            boss.mCenterPosObj = Parts.Obj("center", go.transform);
            boss.mGroundPos = Parts.Obj("groundPos", go.transform, 0, -0.2f);
            boss.mLeftSidePos = Parts.Obj("sideLeft", room, left, y);
            boss.mRightSidePos = Parts.Obj("sideRight", room, right, y);
            boss.mFlashSlashLeftSidePos = Parts.Obj("flashLeft", room, left, y);
            boss.mFlashSlashRightSidePos = Parts.Obj("flashRight", room, right, y);
            boss.mBunshinLeftPos = Parts.Obj("bunshinLeft", room, left + 0.5f, y);
            boss.mBunshinRightPos = Parts.Obj("bunshinRight", room, right - 0.5f, y);
            boss.mGravityAirPos = Parts.Obj("airPos", room, (left + right) / 2, y + 1);
            boss.mAirStep = Parts.Obj("airStep", room, right, y - 0.3f);
            boss.mAirStep.SetActive(false);
            boss.mHumaSyurikenObj = Resources.Load<GameObject>("Inspector/HumaSyurikenHoming");
            boss.mBunshin = Resources.Load<GameObject>("Inspector/MurasakiBunshin");
            boss.mStrongSlashsPref = new[] { Resources.Load<GameObject>("Inspector/StrongSlash"), Resources.Load<GameObject>("Inspector/StrongSlash") };
            boss.mBossKillFade = fade;
            return boss;
        }
    }
}
