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
            var boss = Enemies.Murasaki(room.transform, "Murasaki", 2, 0.25f, -2.8f, 2.8f, Player.DamageType.Homing);
            manager.mBossKillFade = boss.mBossKillFade;
            manager.mBossObj = boss.gameObject;
            // The boss notices the player (Find) as the conversation opens; the fight starts after it.
            Stage2.Timeline(room.transform, -2.4f, new[] { room, manager.mBossObj }, new[] { "BattleStart", "Find" });
        }
    }
}
