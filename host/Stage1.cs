// The stage1 scene: the title (Stage1Manager hosts it), the player and the first stage, in front of
// the backgrounds: from the start (x -3) right: the input prompt, checkpoint 0, a patrolling enemy,
// a one-way platform, an eye, a flyer, a pit, spikes, a treasure box, the rest area with checkpoint
// 1, a thrower, a turret, checkpoint 2 and the boss area (x 24-33) with the gatekeeper and the gate
// to stage 2. The floor top is y 0.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static class Stage1
    {
        public static void Build()
        {
            var player = Parts.MakePlayer(-3, 0.2f);
            Parts.Managers(player);
            var enemies = Enemies.Manager();

            var canvas = Parts.Canvas();
            var options = Parts.Options(canvas.transform);
            Parts.GameMenu(canvas.transform, options);
            Parts.Conversation(canvas.transform);

            var titleCanvas = Parts.TitleCanvas(options);

            var stage = Parts.Add<Stage1Manager>("Stage1Manager", null);
            stage.mStageNo = 1;
            stage.CanvasTitle = titleCanvas;
            stage.Canvas = canvas;
            Parts.Obj("startPos", stage.transform, -3, 0.2f);
            Parts.Obj("StageStartPos", stage.transform, -3, 0.2f);
            stage.mStartFadeInPosObj = Parts.Obj("FadeInEnd", stage.transform, -2, 0.2f);
            stage.mStartActiveObject = new GameObject[0];

            Parts.Backgrounds(Parts.Obj("BG", null).transform);
            var map = Parts.Obj("Map", null).transform;
            Parts.Block("wallLeft", map, -4.2f, 1, 0.4f, 3);
            Parts.Block("floor", map, 3.5f, -0.5f, 15, 1);
            Parts.Block("platform", map, 5.5f, 0.45f, 1, 0.1f, "Through");
            Parts.Block("floor2", map, 22.5f, -0.5f, 21, 1);
            Parts.Block("wallRight", map, 33.2f, 1, 0.4f, 3);
            Parts.InputPrompt(map, -1.5f, 0.5f);
            var pit = Parts.Obj("fallCol", map, 11.5f, -1);
            Parts.Box(pit, 1, 1, true);
            pit.AddComponent<FallCol>();
            Parts.Obj("RestartPos", pit.transform, -1.2f, 1.2f);

            Enemies.LeftRight(enemies.transform, 3, 0.125f);
            Enemies.Eye(enemies.transform, 7.5f, 0.125f);
            Enemies.Fly(enemies.transform, 9, 0.9f);
            Enemies.Thrower(enemies.transform, 18.5f, 0.2f);
            Enemies.Turret(enemies.transform, 21.5f, 0.125f);

            var spikes = Parts.Obj("spikeTrap", map, 13.5f, 0.05f);
            spikes.AddComponent<SpriteRenderer>();
            Parts.Box(spikes, 0.5f, 0.1f, true).enabled = false;
            Parts.Anim(spikes, "SpikeTrap");
            spikes.AddComponent<SpikeTrap>();

            var box = Parts.Obj("treasureBox", map, 14.5f, 0.15f);
            box.tag = "crashObj";
            box.AddComponent<SpriteRenderer>();
            Parts.Box(box, 0.3f, 0.3f, true);
            Parts.Anim(box, "TreasureBox");
            Parts.Obj("center", box.transform, 0, 0.1f);
            box.AddComponent<TreasureBox>().AddPopCoin = 5;

            Parts.RestArea(map, 1, 16, 0.3f);

            stage.mChackPoints = new[] { Parts.CheckPoint(map, 0, 0, 0.2f), Parts.CheckPoint(map, 1, 16.6f, 0.2f), Parts.CheckPoint(map, 2, 23, 0.2f) };
            stage.mBossAreaManager = BossArea(stage);
        }

        /// <summary>
        /// The boss area: touching bossPreCol arms the area's trigger (x 25.5); walking in opens the
        /// conversation and the fight with EnemyGatekeeper between leftPos and rightPos; the gate
        /// behind (bossGate, x 32.3) leads to stage 2 once the boss is beaten.
        /// </summary>
        static BossAreaManager BossArea(Stage1Manager stage)
        {
            var go = Parts.Obj("BossArea", null);
            var trigger = Parts.Box(go, 0.6f, 1, true, 25.5f, 0.5f);
            trigger.enabled = false;
            var bam = go.AddComponent<BossAreaManager>();
            bam.mSt1Manager = stage;
            Parts.Obj("leftPos", go.transform, 25, 0.25f);
            Parts.Obj("rightPos", go.transform, 31, 0.25f);
            Enemies.Murasaki(go.transform, "EnemyGatekeeper", 30, 0.25f, 25, 31, Player.DamageType.range);

            var gate = Parts.Obj("bossGate", go.transform, 32.3f, 0.5f);
            gate.AddComponent<SpriteRenderer>();
            Parts.Box(gate, 0.4f, 1, true);
            Parts.Anim(gate, "St1Gate");
            gate.AddComponent<st1Gate>();

            var pre = Parts.Obj("bossPreCol", null, 24, 0.5f);
            bam.mBossPreTalkCol = Parts.Box(pre, 0.4f, 1, true);
            pre.AddComponent<BossPreColiderOn>().mBosCollider = trigger;
            return bam;
        }
    }
}
