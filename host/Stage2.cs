// The stage2 scene (Stage2Manager, stage 2): from checkpoint 0 (x 0) right a dog, a step, a wheel,
// a boar and a sickle machine, then the rest area with checkpoint 1, the lightning boss's room and
// the exit to stage3; west of the start a lamp, a switch door, the wisp ring's spawner and, on the
// far left, st2End, which leads back to the title scene. Stage just below is the
// part every Stage2Manager scene (stages 2, 3 and 4) shares.
using UnityEngine;

namespace GameHost
{
    public static class Stage2
    {
        /// <summary>The player, the managers, the play canvas with its menus and the stage manager
        /// with its startPos: the same in stages 2, 3 and 4. The player is made at startPos, away
        /// from the checkpoints: touching one saves, before the stage has read the save it loads.</summary>
        public static Stage2Manager Stage(int no, float x, float y)
        {
            var player = Parts.MakePlayer(x, y);
            Parts.Managers(player);
            Enemies.Manager();
            var canvas = Parts.Canvas();
            var options = Parts.Options(canvas.transform);
            Parts.GameMenu(canvas.transform, options);

            var stage = Parts.Add<Stage2Manager>("Stage2Manager", null);
            stage.mStageNo = no;
            Parts.Obj("startPos", stage.transform, x, y);
            stage.mStartActiveObject = new GameObject[0];
            return stage;
        }

        /// <summary>A door of a boss room: a wall on the Ground layer.</summary>
        public static GameObject Door(string name, Transform room, float x)
            => Parts.Block(name, room, x, 1, 0.2f, 2);

        /// <summary>The stand-in of a boss room's Timeline at x in the room, sending each message to
        /// its target as the player walks in.</summary>
        public static BossTimeline Timeline(Transform room, float x, GameObject[] targets, string[] messages)
        {
            var tl = Parts.Add<BossTimeline>("Timeline", room, x, 0.5f);
            Parts.Box(tl.gameObject, 0.2f, 1, true);
            tl.mTargets = targets;
            tl.mMessages = messages;
            return tl;
        }

        public static void Build()
        {
            // st2End fades the screen itself and loads the title when the fade ends: it is made
            // first so that its Update comes before GameManager's, which reads the same fade end.
            var end = Parts.Add<st2End>("st2End", null, -9, 0.5f);
            var stage = Stage(2, -1, 0.2f);
            var map = Parts.Obj("Map", null);
            end.transform.SetParent(map.transform, false);
            Parts.Block("floor", map.transform, 11, -0.5f, 33, 1);
            Parts.Block("floorWest", map.transform, -7.5f, -0.5f, 4, 1);
            Parts.Block("wallLeft", map.transform, -9.6f, 1.5f, 0.2f, 4);
            Parts.Block("wallRight", map.transform, 27.6f, 1.5f, 0.2f, 4);
            Parts.Box(end.gameObject, 0.3f, 1, true);

            // West of the start, on the way to st2End: a lamp, a switch door and the wisp ring's spawner.
            Parts.StoneLight(map.transform, -2, 0.3f);
            Parts.SwitchDoor(map.transform, -3.5f);
            Parts.Spawner(map.transform, -6, 0.5f);

            // The enemies, from checkpoint 0 right; the step stops the wheel's roll.
            var enemies = Object.FindObjectOfType<EnemyManager>().transform;
            Enemies.Dog(enemies, 2.5f, 0.125f);
            Parts.Block("step", map.transform, 4.5f, 0.15f, 0.4f, 0.3f);
            Enemies.Wheel(enemies, 6.5f, 0.125f);
            Enemies.Boar(enemies, 11, 0.15f);
            Enemies.SickleMachine(enemies, 14.5f, 0.15f);

            Parts.RestArea(map.transform, 1, 17.5f, 0.3f);
            stage.mChackPoints = new[] { Parts.CheckPoint(map.transform, 0, 0, 0.2f), Parts.CheckPoint(map.transform, 1, 17.5f, 0.2f) };

            BossRoom(map.transform, 22.5f);

            var exit = Parts.Add<StageChangeCol>("StageChangeCol", map.transform, 26.5f, 0.5f);
            Parts.Box(exit.gameObject, 0.3f, 1, true);
            exit.mSceneName = StageChangeCol.SceneName.Stage3;
        }

        /// <summary>The lightning boss's room, x 20 to 25: the start door shuts behind the player, the
        /// end door opens when the boss dies.</summary>
        static void BossRoom(Transform map, float x)
        {
            var room = Parts.Obj("BossRoom", map, x, 0);
            var manager = room.AddComponent<BossStage2Manager>();
            Parts.Box(room, 3.2f, 2, true, 0.6f, 1);
            manager.mStartDoor = Door("startDoor", room.transform, -2.5f);
            manager.mEndDoor = Door("endDoor", room.transform, 2.5f);
            var boss = Boss(room.transform, Parts.BossKillFade(room.transform));
            manager.mBossObj = boss.gameObject;

            var mask = Parts.Add<st2BossBGMask>("BGMask", room.transform, 0, 1);
            mask.gameObject.AddComponent<SpriteRenderer>();
            Timeline(room.transform, -2, new[] { room, mask.gameObject }, new[] { "BattleStart", "Expand" });
        }

        /// <summary>Enemyst2Boss, fixed at the room's right: strikes at the player's x from shotPos's
        /// height, sweeping bolts from the four horizon points (0 and 3 high, 1 and 2 low; 0 and 2
        /// flipped to sweep right), the press with its shots when the player comes close.</summary>
        static Enemyst2Boss Boss(Transform room, BossKillFade fade)
        {
            var boss = BossPrefabs.Body<Enemyst2Boss>("St2Boss", room, 1.7f, 0.6f, 0.6f, 1.2f, "St2Boss", 1, 1.6f);
            boss.gameObject.AddComponent<St2BossBody>();
            boss.mSetLife = 20;
            var t = boss.transform;
            t.Find("shotPos").localPosition = new Vector3(-3.5f, 0.2f, 0);
            var press = t.Find("atkCol").GetComponent<BoxCollider2D>();
            press.size = new Vector2(2, 0.6f);
            press.offset = new Vector2(0, -0.3f);
            for (int i = 1; i < 5; i++) Parts.Obj("warn", Parts.Obj("shotPos" + i, t, i - 4, 0.8f).transform);
            Enemies.Search(t.gameObject, "searchColLeft", 3.1f, 1.2f, -2.15f);
            Enemies.Search(t.gameObject, "searchColRight", 0.6f, 1.2f, 0.5f);
            boss.mHorizonLightningPosList = new[] {
                Parts.Obj("horizon0", room, -2.3f, 0.75f).transform, Parts.Obj("horizon1", room, 2.1f, 0.15f).transform,
                Parts.Obj("horizon2", room, -2.3f, 0.15f).transform, Parts.Obj("horizon3", room, 2.1f, 0.75f).transform };
            boss.mPrefLightning = Resources.Load<GameObject>("Pref/boss/St2Lightning");
            boss.mHorizonLightning = Resources.Load<GameObject>("Pref/boss/St2HorizonLightning");
            boss.mBossKillFade = fade;
            return boss;
        }
    }
}
