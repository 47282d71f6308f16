// Stages 2 to 4, the ending and the title scene, played from their builders with the key reader.
// The player's hits on a boss go through EnemyControll.Damage, the call its attack collider makes.
using System.Reflection;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives a scene with Play and Keys and then reads its state from scene objects, boss
/// fields, the Out log and achievement flags. The tests that check an achievement clear it first,
/// so a true result can only come from that run.
/// </summary>
public class StagesTests : GameTest
{
    /// <summary>
    /// Reads an instance field by name, public or not, through reflection, so that private boss
    /// fields such as mPhase and mLife can be checked. For a misspelled name GetField returns null,
    /// and the GetValue call then throws.
    /// </summary>
    static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    /// <summary>
    /// GameObject.Find returns only active objects, so a bar that has been deactivated counts as
    /// gone here.
    /// </summary>
    static bool BossBar => GameObject.Find("Canvas/UI_BossHPBar") != null;

    /// <summary>
    /// Counts the log lines that equal the text once trimmed, so a line that only contains it does
    /// not match; a count of 1 shows that a track was started once.
    /// </summary>
    int Count(string line) => System.Array.FindAll(Out.ToString().Split('\n'), l => l.Trim() == line).Length;

    /// <summary>
    /// Returns only the out flag; the return value of the GetAchievement call is ignored.
    /// </summary>
    static bool Achieved(int n)
    {
        SteamUserStats.GetAchievement("ACH_" + n, out bool done);
        return done;
    }

    /// <summary>
    /// Calls Damage directly, as the player's attack collider would, with 1 damage per call and two
    /// frames between calls. The fifth argument is 100 + i + (int)Time.time * 100, and the cast
    /// binds before the multiply: at Time.time 3.7 the third hit (i = 2) passes 100 + 2 + 300 =
    /// 402.
    /// </summary>
    static void Hit(EnemyControll boss, int times)
    {
        for (int i = 0; i < times; i++)
        {
            boss.Damage(out _, out _, 1, global::Player.AtkType.Default, 100 + i + (int)Time.time * 100, 0.3f, Vector2.zero);
            Frames(2);
        }
    }

    [Fact]
    public void Stage2BossFightShutsTheRoomChangesPhasesAndItsDeathOpensTheWayToStage3()
    {
        SteamUserStats.ClearAchievement("ACH_1");
        Play("stage2", "60\n");
        Put(15);                            // past the enemies
        // Walking on into the boss room shuts the start door behind the player, but the boss bar
        // does not show yet.
        Keys("280 RightArrow\n");
        var room = One<BossStage2Manager>();
        var boss = room.mBoss;
        Assert.True(room.mStartDoor.activeSelf);
        Assert.False(BossBar);

        Keys("200\n30 LeftArrow\n30 RightArrow\n");
        Assert.True(BossBar);
        // The bar starts full, and its text shows the boss life of 20.
        Assert.Equal(1, GameObject.Find("Canvas/UI_BossHPBar").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal("20", GameObject.Find("Canvas/UI_BossHPBar/Heattext").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(Enemyst2Boss.Phase.One, Get(boss, "mPhase"));
        Assert.Equal(1, Count("sound: bgm1"));
        // All 20 hits of 1 damage add up to the boss life. After 7 hits (life 13) the boss is in
        // phase two, after 13 (life 7) in phase three, and after 20 it is dead.
        Hit(boss, 7);
        Assert.Equal(Enemyst2Boss.Phase.Two, Get(boss, "mPhase"));
        Hit(boss, 6);
        Assert.Equal(Enemyst2Boss.Phase.Three, Get(boss, "mPhase"));
        Hit(boss, 7);
        Assert.True(boss.IsDeath());
        Assert.False(room.mEndDoor.activeSelf);
        Assert.False(BossBar);
        Assert.True(Achieved(1));

        // The exit: stage 3 starts at its checkpoint 0, as the save is stage 2's checkpoint 1.
        Assert.Equal((2, 1), (SaveManager.Ins.GetCurrentSaveInfo().StageNo, SaveManager.Ins.GetCurrentSaveInfo().CheckPoint));
        Keys("200\n300 RightArrow\n150\n");
        Assert.Contains("scene: stage3", Out.ToString());
        Assert.Equal(new Vector2(0, 0.2f), (Vector2)P.transform.position);
    }

    [Fact]
    public void DeathInTheStage2BossRoomRespawnsAtTheCheckpointWithTheBossReset()
    {
        Play("stage2", "60\n");
        Put(15);                            // past the enemies
        Keys("280 RightArrow\n200\n");
        var room = One<BossStage2Manager>();
        Hit(room.mBoss, 5);
        // Checks every 30 frames, for up to 60 × 30 = 1800 frames, so the test ends even if the
        // player never dies.
        for (int i = 0; i < 60 && !P.IsDeath(); i++) Frames(30);
        Assert.True(P.IsDeath());

        Keys("130\n");
        // This is the spot that a stage 2 slot saved at checkpoint 1 loads to in
        // AStage2SlotLoadsFromTheTitleAtItsCheckpoint.
        Assert.Equal(new Vector2(17.5f, 0.2f), (Vector2)P.transform.position);
        // Although the boss took 5 hits before the death, its life is back at the full 20.
        Assert.Equal(20, Get(room.mBoss, "mLife"));
        Assert.Equal(Enemyst2Boss.Phase.Wait, Get(room.mBoss, "mPhase"));
        Assert.False(room.mStartDoor.activeSelf);
        Assert.False(BossBar);

        // Walking back into the room shuts the start door again.
        Keys("200 RightArrow\n");
        Assert.True(room.mStartDoor.activeSelf);
    }

    [Fact]
    public void Stage3BossStartsTwoSecondsAfterTheDoorShuts()
    {
        Play("stage3", "60\n");
        Put(7);                             // past the enemies, as far from the room as checkpoint 0 was
        Keys("280 RightArrow\n");
        var room = One<BossStage3Manager>();
        Assert.True(room.mStartDoor.activeSelf);
        // After 60 frames the boss still waits; after 120 frames it is in Mode1 and the bar shows.
        Keys("60\n");
        Assert.Equal(EnemySt2SuperArmor.Phase.Wait, room.mBoss.mPhase);
        Keys("60\n");
        Assert.True(BossBar);
        Assert.Equal(EnemySt2SuperArmor.Phase.Mode1, room.mBoss.mPhase);
        // After its first swing it fights on.
        Until(() => room.mBoss.mState == EnemyControll.State.Atk);
        Assert.Equal(EnemyControll.State.Atk, room.mBoss.mState);
        // Until gives up after 180 frames, so a boss that never ends its swing fails on the assert
        // that follows rather than hanging the test.
        Until(() => room.mBoss.mState != EnemyControll.State.Atk, 180);
        Assert.NotEqual(EnemyControll.State.Atk, room.mBoss.mState);
        Hit(room.mBoss, 5);                 // life 15, below the first step of 16
        Assert.Equal(EnemySt2SuperArmor.Phase.Mode3, room.mBoss.mPhase);
    }

    [Fact]
    public void Stage3BossDeathOpensTheEndDoorTwoSecondsLater()
    {
        SteamUserStats.ClearAchievement("ACH_2");
        Play("stage3", "60\n");
        Put(7);                             // past the enemies, as far from the room as checkpoint 0 was
        Keys("280 RightArrow\n150\n");
        var room = One<BossStage3Manager>();
        // Twenty hits of 1 damage kill the boss.
        Hit(room.mBoss, 20);
        Keys("60\n");
        // Unity's overloaded == makes a destroyed object compare equal to null, which is why this
        // assert passes once the boss is removed.
        Assert.True(room.mBoss == null);
        Assert.False(BossBar);
        // The end door is still shut 60 frames after the death and is open 200 frames later.
        Assert.True(room.mEndDoor.activeSelf);
        Keys("200\n");
        Assert.False(room.mEndDoor.activeSelf);
        Assert.True(Achieved(2));
    }

    [Fact]
    public void Stage3WarpsToTheFarRoomWhoseGateLeadsToStage4()
    {
        Play("stage3", "60\n");
        // Past the boss room's end door.
        Put(19.5f);
        Keys("60 RightArrow\n3 UpArrow\n5\n");
        // The UpArrow press warps the player to about x 25, and the camera switches to room 1.
        Assert.InRange(P.transform.position.x, 24.9f, 25.2f);
        Assert.Equal(1, One<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DRooms>().CurrentRoomIndex);
        Keys("250 RightArrow\n150\n");
        // Walking up to the gate alone does not load stage 4; the UpArrow press does.
        Assert.DoesNotContain("scene: stage4", Out.ToString());
        Keys("3 UpArrow\n150\n");
        Assert.Contains("scene: stage4", Out.ToString());
        Assert.Equal(GameManager.SceneLoadType.GameClear, GameManager.Ins.GetScneLoadType());
    }

    [Fact]
    public void LastBossTalksThenFightsAndAfterItsDeathTalksAndFadesToTheEnding()
    {
        SteamUserStats.ClearAchievement("ACH_3");
        Play("stage4", "60\n280 RightArrow\n90\n");
        Assert.Equal(TextManager.Ins.GetConvesetionText(8), TextOf("Canvas/Conversation/window/text"));
        Assert.True(P.IsOpenUI());
        // Each Z press, followed by a few frames, moves the conversation on. After the third press
        // the window closes and control returns to the player.
        Keys("1 Z\n10\n1 Z\n10\n1 Z\n30\n");
        Assert.Null(TextOf("Canvas/Conversation/window/text"));
        Assert.False(P.IsOpenUI());
        Assert.True(BossBar);
        Assert.Equal(1, Count("sound: bgm4"));

        Hit(One<EnemyAIMurasaki>(), 25);
        Keys("300\n");
        Assert.Equal(TextManager.Ins.GetConvesetionText(11), TextOf("Canvas/Conversation/window/text"));
        // The achievement is not set while the closing talk is still open; it is set only once
        // that talk has been pressed through.
        Assert.False(Achieved(3));
        Keys("1 Z\n10\n1 Z\n10\n1 Z\n150\n");
        Assert.True(Achieved(3));
        Assert.Contains("scene: ending", Out.ToString());
    }

    [Fact]
    public void EndingPlaysItsMusicAndOnlyAfterTheRollAKeyGoesBackToStage1()
    {
        SteamUserStats.ClearAchievement("ACH_4");
        Play("ending", "100\n");
        Assert.Equal(0, Count("sound: bgm3"));
        Keys("30\n");
        Assert.Equal(1, Count("sound: bgm3"));
        // The load type is set to GameClear here so the test can see the return to stage 1 change
        // it to Fist.
        GameManager.Ins.SetScneLoadType(GameManager.SceneLoadType.GameClear);

        // An X press before the roll ends does not leave the ending.
        Keys("1 X\n200\n");
        Assert.DoesNotContain("scene: stage1", Out.ToString());
        Keys("1500\n1 X\n150\n");
        Assert.True(Achieved(4));
        Assert.Contains("scene: stage1", Out.ToString());
        Assert.Equal(GameManager.SceneLoadType.Fist, GameManager.Ins.GetScneLoadType());
    }

    [Fact]
    public void St2EndFadesToTheTitleSceneWhereThePlayerWaitsAtStartPos()
    {
        // Walking left from the start of stage 2 and waiting leads to the title scene.
        Play("stage2", "60\n560 LeftArrow\n300\n");
        Assert.Contains("scene: title", Out.ToString());
        Keys("5\n");
        Assert.True(Title.Ins.IsOpen());
        Assert.Equal(new Vector2(0, 0.2f), (Vector2)P.transform.position);
        Assert.False(P.IsControll());
    }

    [Fact]
    public void AStage2SlotLoadsFromTheTitleAtItsCheckpoint()
    {
        // HPLevel 1 makes the loaded life 6 instead of the starting 5, and Money 7 carries over as
        // it was saved.
        ES3.Save("Slot1", new SaveManager.SaveInfo { StageNo = 2, CheckPoint = 1, HPLevel = 1, Money = 7 });
        Play("stage1", "90\n1 Z\n20\n1 Z\n200\n");
        Assert.Contains("scene: stage2", Out.ToString());
        Assert.Equal(new Vector2(17.5f, 0.2f), (Vector2)P.transform.position);
        Assert.Equal((6, 7), (P.GetLife(), P.GetParam().GetMoney()));
    }
}
