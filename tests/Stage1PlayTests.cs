/*
 * Plays stage 1 through the key script and checks the player, enemies, items, rest-area shop and
 * gatekeeper fight by what they expose. Each key line is a frame count and the keys held for those
 * frames, so "1 X\n20\n" taps X once and waits 20 frames. Pos, Bar, Hp and Peak read the player's
 * position, a UI slider, an enemy's shown life and a jump's height. Checks such as eye == null use
 * Unity's null test, which is true once the object is destroyed.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

// Stage 1's play jobs: each test starts the program, walks in from the title in tutorial mode
// (the player stands at x -1.9 facing right, floor top y 0) and drives the keys a player would
// press. Put() stands the player at a spot of the map, as a shortcut for the walk there.
public class Stage1PlayTests : GameTest
{
    /// <summary>
    /// 90 frames on the title, one Z press to start, then 150 frames before play begins.
    /// </summary>
    const string Start = "90\n1 Z\n150\n";

    static Vector2 Pos => P.transform.position;
    static float Bar(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Slider>().value;

    /// <summary>Life blocks still shown over the enemy (hpPos), or -1 once it is gone.</summary>
    static int Hp(EnemyControll e)
    {
        // A destroyed enemy compares equal to null, so a removed enemy reads -1 instead of failing
        // on its transform.
        if (e == null) return -1;
        var hp = e.transform.Find("hpPos");
        // Only active blocks count; in these tests one hit on the eye leaves 2 and a second leaves
        // 1.
        return Enumerable.Range(0, hp.childCount).Count(i => hp.GetChild(i).gameObject.activeSelf);
    }

    /// <summary>The highest y the player reaches while the keys run, one frame at a time.</summary>
    static float Peak(string key, int held, int frames)
    {
        float top = Pos.y;
        // The key is down for the first held frames and the rest run with no keys. A one-frame Z
        // tap peaks near 0.3, while 30 held frames reach about 1.
        for (int i = 0; i < frames; i++) { Keys(i < held ? "1 " + key + "\n" : "1\n"); top = Mathf.Max(top, Pos.y); }
        return top;
    }

    [Fact]
    public void RunJumpsSquatDashAndAirDash()
    {
        Play("stage1", Start + "30 RightArrow\n");
        Assert.Equal(PlayerStateMachine.State.run, P.GetState());
        // Thirty frames of running from x -1.9 move the player by 0.3 to 0.7.
        Assert.InRange(Pos.x, -1.6f, -1.2f);

        Keys("10\n");
        float shortTop = Peak("Z", 1, 40), longTop = Peak("Z", 30, 60);
        Assert.InRange(shortTop, 0.22f, 0.35f);
        Assert.InRange(longTop, 0.85f, 1.05f);
        Assert.True(P.mMove.IsGround());

        // Holding down on the ground squats; releasing and tapping Z from there still gives a
        // jump.
        Keys("10 DownArrow\n");
        Assert.Equal(PlayerStateMachine.State.squat, P.GetState());
        Keys("10\n1 Z\n1\n");
        Assert.Equal(PlayerStateMachine.State.jump, P.GetState());

        float x = Pos.x;
        // The 60 frames let the jump land, so the dash starts on the ground; in 17 frames it
        // covers 0.8 to 1.1.
        Keys("60\n1 LeftShift\n");
        Assert.Equal(PlayerStateMachine.State.dash, P.GetState());
        Keys("17\n");
        Assert.InRange(Pos.x - x, 0.8f, 1.1f);

        // Ten frames of held Z lift the player off the floor before the shift, so the dash is an
        // air dash.
        Keys("30\n10 Z\n1 LeftShift\n");
        Assert.Equal(PlayerStateMachine.State.air_dash, P.GetState());
        float y = Pos.y;
        x = Pos.x;
        Keys("17\n");
        Assert.InRange(Pos.x - x, 0.8f, 1.1f);
        // Compared to one decimal: the air dash keeps the player's height while it moves sideways.
        Assert.Equal(y, Pos.y, 1);
        // One air dash until the player lands.
        Keys("1 LeftShift\n1\n");
        Assert.NotEqual(PlayerStateMachine.State.air_dash, P.GetState());
        Keys("60\n");
        Assert.True(P.mMove.IsGround());

        // Once the cooldown is over, a refused second air dash gives no dodge either.
        Put(0, 3);
        // From y 3 the first shift is an air dash. Forty frames later the player is still falling,
        // so the second shift is refused and must not set the PlayerDodge layer.
        Keys("1 LeftShift\n40\n1 LeftShift\n");
        Assert.False(P.mMove.IsGround());
        Assert.NotEqual(LayerMask.NameToLayer("PlayerDodge"), P.mDamage.gameObject.layer);
    }

    [Fact]
    public void Controller2DStopsOnTheFloorAndAtTheWallAndDropsThroughTheOneWayPlatformOnDownJump()
    {
        Play("stage1", Start);
        var c = P.mMove.controller;
        Put(5.5f, 1.2f);
        Keys("40\n");
        Assert.True(c.collisions.below);
        // The position stands 0.2 above what the player stands on: 0.5 + 0.2 = 0.7 on the
        // platform, and 0 + 0.2 = 0.2 on the floor.
        Assert.Equal(0.7f, Pos.y, 2);   // on the platform, top y 0.5

        Keys("1 Z\n40\n");              // a jump lands on it again
        Assert.Equal(0.7f, Pos.y, 2);
        // Down and jump held together drop the player through the platform instead of jumping.
        Keys("2 DownArrow Z\n40\n");
        Assert.True(c.collisions.below);
        Assert.Equal(0.2f, Pos.y, 2);   // on the floor below

        Put(-3, 0.2f);
        Keys("90 LeftArrow\n");
        Assert.True(c.collisions.left);
        // The player stops 0.1 right of the wall face, at -4 + 0.1 = -3.9; ten frames walking
        // right then clear the left flag.
        Assert.Equal(-3.9f, Pos.x, 2);  // the left wall's face is at x -4
        Keys("10 RightArrow\n");
        Assert.False(c.collisions.left);
    }

    [Fact]
    public void TheGroundComboHurtsTheEyeUntilItDiesAndDropsCoinsAndASoul()
    {
        Play("stage1", Start);
        var eye = One<EnemyAIEye>();
        // At x 7.05 the eye is within slash reach, and the 20 frames after each tap let the hit
        // land.
        Put(7.05f);
        Keys("1 X\n20\n");
        Assert.Equal(2, Hp(eye));
        Assert.Equal(EnemyControll.State.Damage, eye.GetState());
        Keys("1 X\n20\n");
        Assert.Equal(1, Hp(eye));
        // The third hit kills at once; 20 more frames are enough for the eye to be destroyed.
        Keys("1 X\n10\n");
        Assert.True(eye.IsDeath());
        Keys("20\n");
        Assert.True(eye == null);
        Assert.InRange(Object.FindObjectsOfType<MoneyObj>().Length, 5, 10);
        Assert.Single(Object.FindObjectsOfType<SoulItem>());
    }

    [Fact]
    public void TheAirComboTheUpAttackAndTheAirDownAttackHurtEnemies()
    {
        Play("stage1", Start);
        var fly = One<EnemyAIFly>();
        var body = fly.transform.Find("bodyColl").GetComponent<BoxCollider2D>();
        Put(8.7f);
        // Sixteen frames of held Z rise to the flyer's height, then two X taps 12 frames apart
        // make the air combo.
        Keys("16 Z\n1 X\n12\n1 X\n");
        Assert.Equal(PlayerStateMachine.State.air_atk, P.GetState());
        Keys("20\n");
        Assert.True(fly.IsDeath());         // two air hits on the flyer
        Assert.False(body.enabled);         // its body stopped touching as it died
        Assert.True(Pos.y > 0.7f);          // a hit holds the player up a moment
        Keys("60\n");

        var eye = One<EnemyAIEye>();
        Put(7.1f);
        Keys("1 UpArrow X\n");
        Assert.Equal(PlayerStateMachine.State.up_atk, P.GetState());
        Keys("20\n");
        Assert.Equal(2, Hp(eye));
        Keys("60\n");

        Put(7.1f);
        // Twenty frames of held Z jump, then down with X starts the falling attack. It reaches the
        // ground within 10 frames and takes one more block.
        Keys("20 Z\n1 DownArrow X\n");
        Assert.Equal(PlayerStateMachine.State.air_downAtk1, P.GetState());
        Keys("10\n");
        Assert.True(P.mMove.IsGround());
        Assert.Equal(1, Hp(eye));
    }

    [Fact]
    public void AShurikenCostsTwentySpAndHurtsTheEnemyItHits()
    {
        Play("stage1", Start);
        var eye = One<EnemyAIEye>();
        Put(6.3f);
        Keys("1 C\n");
        // SP starts full, and a small shuriken costs 20: 100 - 20 = 80. The header bar shows the
        // same value.
        Assert.Equal(80, P.mSkill.GetCurent());
        Assert.Equal(80, Bar("Canvas/header/SkillBar"));
        Assert.NotNull(GameObject.Find("syurikenS(Clone)"));
        Keys("30\n");
        Assert.Equal(2, Hp(eye));
        Assert.Null(GameObject.Find("syurikenS(Clone)"));
        // Five taps one frame apart: 80 / 20 = 4 throws empty the SP, and the fifth is refused.
        Keys("1 C\n1\n1 C\n1\n1 C\n1\n1 C\n1\n1 C\n1\n");
        Assert.Equal(0, P.mSkill.GetCurent()); // four more throws, then none without SP
    }

    [Fact]
    public void CoinsAndTheSoulFlyToThePlayerAndArePickedUp()
    {
        Play("stage1", Start);
        Put(6.3f);
        // A shuriken from x 6.3 takes one block. The walk right then brings the player into reach,
        // and two slashes take the last two.
        Keys("1 C\n40\n30 RightArrow\n1 X\n20\n1 X\n10\n");
        Assert.True(One<EnemyAIEye>().IsDeath());
        Keys("20\n");
        int coins = Object.FindObjectsOfType<MoneyObj>().Length;
        Keys("120\n");
        Assert.Empty(Object.FindObjectsOfType<DeathPopItem>());
        // Each coin adds one to the money, so money equals the coins counted before the 120 frames
        // of pickup.
        Assert.Equal(coins, P.GetParam().GetMoney());
        Assert.Equal(coins.ToString(), GameObject.Find("Canvas/coin/coinText").GetComponent<UnityEngine.UI.Text>().text);
        // The pickups raise SP from 80, left by the shuriken, to 90.
        Assert.Equal(90, P.mSkill.GetCurent());
        Assert.Equal(90, Bar("Canvas/header/SkillBar"));
    }

    [Fact]
    public void TheHealItemAndADroppedHeartEachGiveBackALife()
    {
        Play("stage1", Start);
        Put(7.1f);
        Keys("120\n");                      // the eye winds up and dashes into the player
        // One dash costs one life: 5 - 1 = 4.
        Assert.Equal(4, P.GetLife());
        // V uses a heal item: life is back to 5 and the item count drops from three to 2.
        Keys("1 V\n1\n");
        Assert.Equal(5, P.GetLife());
        Assert.Equal("2", GameObject.Find("Canvas/header/UI_attackitemFlame/itemNumber").GetComponent<UnityEngine.UI.Text>().text);

        Keys("120\n");
        Assert.Equal(4, P.GetLife());
        // A kill drops a heart one time in four; this one is dropped the way EnemyControll.Death does.
        Util.Instans(GameManager.Ins.mHealItemPref, new Vector3(10, 0.2f)).GetComponent<HealItem>().Setup();
        // The heart is picked up and removed within 60 frames, giving back the life.
        Keys("60\n");
        Assert.Empty(Object.FindObjectsOfType<HealItem>());
        Assert.Equal(5, P.GetLife());
    }

    [Fact]
    public void AHitCostsALifeAndADashIntoAnAttackCountersIt()
    {
        Play("stage1", Start);
        var patrol = One<EnemyAILeftRight>();
        Put(2.7f);
        // Until steps one frame at a time, at most 600, until the patrol's touch costs a life.
        Until(() => P.GetLife() < 5);       // the patrol walks into the player
        Assert.Equal(PlayerStateMachine.State.damage, P.GetState());
        Keys("60\n");

        // Placed 0.6 left of the patrol so the dash reaches it while the dash lasts.
        Put(patrol.transform.position.x - 0.6f);
        Keys("1 LeftShift\n");              // dodging: its touch is countered with a slash (3)
        Until(() => P.GetState() == PlayerStateMachine.State.dash_atk, 20);
        Assert.Equal(PlayerStateMachine.State.dash_atk, P.GetState());
        Keys("20\n");
        // Life is still 4 from the first touch, so the countered touch cost nothing, and the
        // counter kills the patrol.
        Assert.Equal(4, P.GetLife());
        Assert.True(patrol.IsDeath());
    }

    [Fact]
    public void APatrolOutsideItsRangeWalksBackIntoIt()
    {
        Play("stage1", Start);
        var patrol = One<EnemyAILeftRight>();
        patrol.transform.position = new Vector3(3.9f, patrol.transform.position.y);   // its range is x 2.4 to 3.6
        Keys("90\n");
        Assert.InRange(patrol.transform.position.x, 2.4f, 3.6f);
    }

    [Fact]
    public void AtNoLifeThePlayerDiesAndComesBackAtTheLastCheckpointWithTheEnemiesPutBack()
    {
        Play("stage1", Start + "130 RightArrow\n");  // past checkpoint 0 at x 0
        Put(7.1f);
        // The eye's repeated dashes take all five lives within 600 frames.
        Keys("600\n");                      // the eye's dashes
        Assert.True(P.IsDeath());
        Assert.Equal(PlayerStateMachine.State.death, P.GetState());
        // The eye has moved off its start x 7.5, so the later check proves it was put back.
        Assert.NotEqual(7.5f, One<EnemyAIEye>().transform.position.x, 2);
        Keys("120\n");
        Assert.False(P.IsDeath());
        Assert.Equal(5, P.GetLife());
        Assert.Equal(0, Pos.x, 3);          // checkpoint 0
        Assert.Equal(0.2f, Pos.y, 3);
        Assert.Equal(new Vector3(7.5f, 0.125f), One<EnemyAIEye>().transform.position);
        // Five enemies are back, counting all but the gatekeeper.
        Assert.Equal(5, Object.FindObjectsOfType<EnemyControll>().Count(e => !(e is EnemyAIMurasaki)));
    }

    [Fact]
    public void TheFlyerSeesThePlayerAndItsNeedleCostsALifeUnlessADashAbsorbsIt()
    {
        Play("stage1", Start);
        var fly = One<EnemyAIFly>();
        Put(10);
        Keys("5\n");
        // Five frames after the player stands at x 10, the flyer has found it.
        Assert.Equal(EnemyControll.State.Find, fly.GetState());
        Until(() => One<EnemyBullet>() != null, 180);
        Assert.Equal(5, P.GetLife());
        Until(() => One<EnemyBullet>() == null, 120);
        // The needle is gone after hitting, having cost a life: 5 - 1 = 4.
        Assert.Equal(4, P.GetLife());

        // Dashing into a needle as it arrives absorbs it for 20 SP.
        Keys("60\n1 C\n1\n1 LeftArrow\n");
        Assert.Equal(80, P.mSkill.GetCurent());
        // Waits up to 300 frames for a needle within 0.3 of the player, so the dash meets it as it
        // arrives.
        Until(() => One<EnemyBullet>() != null && Vector2.Distance(One<EnemyBullet>().transform.position, Pos) < 0.3f, 300);
        Keys("1 LeftShift\n30\n");
        Assert.Equal(4, P.GetLife());
        // The throw left 80 SP and the absorbed needle adds 20: 80 + 20 = 100, while life stays 4.
        Assert.Equal(100, P.mSkill.GetCurent());
    }

    [Fact]
    public void TheThrowerSeesThePlayerThrowsAScytheThatCostsALifeAndDiesToACombo()
    {
        Play("stage1", Start);
        var thrower = One<EnemyThrow>();
        Put(17.2f);
        Keys("5\n");
        Assert.Equal(EnemyControll.State.Find, thrower.GetState());
        // The scythe appears within 180 frames and is gone within 120 after its hit.
        Until(() => One<EnemyBulletCustom>() != null, 180);
        Until(() => One<EnemyBulletCustom>() == null, 120);
        Assert.Equal(4, P.GetLife());

        Keys("60\n");
        Put(18.15f);
        // Facing right from x 18.15, three slashes with 20, 20 and 30 frames after them destroy
        // the thrower.
        Keys("1 RightArrow\n1 X\n20\n1 X\n20\n1 X\n30\n");
        Assert.True(thrower == null);
    }

    [Fact]
    public void TheTurretShootsAtThePlayerInSightAndDiesToACombo()
    {
        Play("stage1", Start);
        var turret = One<EnemyTurret>();
        Put(20.5f);
        // At x 20.5 a bullet appears within 240 frames; it hits and is gone within 120.
        Until(() => One<EnemyBullet>() != null, 240);
        Until(() => One<EnemyBullet>() == null, 120);
        Assert.Equal(4, P.GetLife());

        Keys("60\n");
        Put(21.15f);
        Keys("1 RightArrow\n1 X\n20\n1 X\n20\n1 X\n30\n");
        Assert.True(turret == null);
    }

    [Fact]
    public void TheRestAreaRefillsLifeSpAndItemsAndItsShopRefusesWithoutMoneyAndSavesOnClose()
    {
        Play("stage1", Start);
        // Two hits from the eye, one heal item and one shuriken leave life 4, two items and 80 SP,
        // so the refill has something to restore.
        Put(7.1f);
        Until(() => P.GetLife() < 5);
        Keys("60\n1 V\n1\n");
        Until(() => P.GetLife() < 5);
        Keys("60\n1 C\n1\n1 LeftArrow\n");
        Assert.Equal(80, P.mSkill.GetCurent());

        Put(15.4f);
        // Walking right into the rest area refills all three: life 5, SP 100, and the item count
        // back to 3.
        Keys("20 RightArrow\n10\n");
        Assert.Equal(5, P.GetLife());
        Assert.Equal(100, P.mSkill.GetCurent());
        Assert.Equal("3", GameObject.Find("Canvas/header/UI_attackitemFlame/itemNumber").GetComponent<UnityEngine.UI.Text>().text);

        // Up held for two frames opens the shop panel and hands input to the UI.
        Keys("2 UpArrow\n5\n");
        Assert.NotNull(GameObject.Find("Canvas/StatusUpPanel"));
        Assert.Equal("もどる", TextOf("Canvas/StatusUpPanel/return"));
        Assert.Equal(Player.InputMode.UI, P.mInputMode);
        // With no coins collected, the purchase is refused: the HP level stays 0 and the refusal
        // sound's line is printed.
        Keys("1 Z\n5\n");                   // HP up costs 100
        Assert.Equal(0, P.GetParam().GetLevel(PlayerParameter.Type.Hp));
        Assert.Contains("sound: se" + (int)SoundManager.SE_Type.BuBu, Out.ToString());
        // Nothing is saved while the shop is open; closing it with Up writes Slot1 with checkpoint
        // 1.
        Assert.False(ES3.KeyExists("Slot1"));
        Keys("2 UpArrow\n5\n");
        Assert.Null(GameObject.Find("Canvas/StatusUpPanel"));
        Assert.Equal(Player.InputMode.Move, P.mInputMode);
        Assert.Equal(1, ES3.Load<SaveManager.SaveInfo>("Slot1").CheckPoint);
    }

    [Fact]
    public void TheShopSellsHpSpAndAStrongerShurikenForMoneyAndTheSaveKeepsThem()
    {
        // The save is written before the title runs, so starting from the title resumes with 1000
        // money.
        ES3.Save("Slot1", new SaveManager.SaveInfo { StageNo = 1, CheckPoint = 1, Money = 1000 });
        Play("stage1", "90\n1 Z\n5\n1 Z\n200\n");  // the slot resumes at checkpoint 1, by the rest area
        Assert.Equal(16.6f, Pos.x, 2);
        Keys("20 LeftArrow\n10\n2 UpArrow\n5\n");
        // HP up: 1000 - 100 = 900, life grows from 5 to 6, and the next HP price shows 200.
        Keys("1 Z\n5\n");
        Assert.Equal(900, P.GetParam().GetMoney());
        Assert.Equal(6, P.GetLife());
        Assert.Equal("200", GameObject.Find("Canvas/StatusUpPanel/root/hpUp/coinValue").GetComponent<UnityEngine.UI.Text>().text);
        // Right moves to SP up: 900 - 100 = 800.
        Keys("1 RightArrow\n1\n1 Z\n5\n");
        Assert.Equal(800, P.GetParam().GetMoney());
        Assert.Equal(1, P.GetParam().GetLevel(PlayerParameter.Type.Sp));
        // Right again to the shuriken: 800 - 300 = 500.
        Keys("1 RightArrow\n1\n1 Z\n5\n");
        Assert.Equal(500, P.GetParam().GetMoney());
        Assert.Equal(1, P.GetParam().GetLevel(PlayerParameter.Type.Syuriken));
        Keys("2 UpArrow\n5\n1 C\n5\n");     // closed: saved; the throw is now the medium shuriken
        Assert.NotNull(GameObject.Find("syurikenM(Clone)"));
        var save = ES3.Load<SaveManager.SaveInfo>("Slot1");
        // The save keeps the money and all three levels at 1.
        Assert.Equal(new[] { 500, 1, 1, 1 }, new[] { save.Money, save.HPLevel, save.SPLevel, save.SyurikenLevel });
    }

    [Fact]
    public void TheSpikesHurtAtEachThrustAndThePitCostsALifeAndPutsThePlayerBackBeforeIt()
    {
        Play("stage1", Start);
        var spikes = One<SpikeTrap>().GetComponent<Animator>();
        System.Func<bool> thrust = () => spikes.GetCurrentAnimatorStateInfo(0).IsName("action");
        // Waits until the spikes are past 60% of a thrust, so the player is put down just after
        // one.
        Until(() => thrust() && spikes.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.6f, 120);
        Put(13.5f);                         // on the spikes after a thrust: no harm until the next
        Keys("20\n");
        Assert.Equal(5, P.GetLife());
        // The next thrust costs a life and the one after costs another: 5 to 4, then 3, each while
        // the thrust plays.
        Until(() => P.GetLife() < 5, 60);
        Assert.True(thrust());
        Until(() => P.GetLife() < 4, 120);
        Assert.Equal(3, P.GetLife());
        Assert.True(thrust());

        Put(10.6f);
        // Sixty idle frames, then 60 walking right into the pit, which costs a life: 3 - 1 = 2.
        Keys("60\n60 RightArrow\n");
        Assert.Equal(2, P.GetLife());
        Assert.InRange(Pos.x, 10.2f, 11);   // back at the pit's RestartPos (x 10.3)
        Assert.True(Pos.y > 0);
    }

    [Fact]
    public void TheGatekeeperTalksFightsDiesOpensTheGateAndTheGateLeadsToStage2()
    {
        Play("stage1", Start);
        var area = One<BossAreaManager>();
        var boss = One<EnemyAIMurasaki>();
        Put(22.5f);
        // 150 frames walking right from x 22.5 enter the boss area, which starts the talk and
        // saves checkpoint 2.
        Keys("150 RightArrow\n");
        Assert.Equal(BossAreaManager.State.Convasetion, area.mState);
        Assert.Equal(2, ES3.Load<SaveManager.SaveInfo>("Slot1").CheckPoint);
        Assert.Equal("サクラ「ここから先へは通さぬ」", TextOf("Canvas/Conversation/window/text"));
        Assert.Equal(Player.InputMode.UI, P.mInputMode);
        Keys("1 Z\n5\n");
        Assert.Equal("忍者「そこをどいてもらおう」", TextOf("Canvas/Conversation/window/text"));
        // Four Z presses in all, counting the one above, close the opening talk.
        Keys("1 Z\n5\n1 Z\n5\n1 Z\n5\n");
        Assert.Null(GameObject.Find("Canvas/Conversation/window"));
        Keys("30\n");
        Assert.Equal(BossAreaManager.State.Fight, area.mState);
        var hpBar = GameObject.Find("Canvas/UI_BossHPBar").GetComponent<UnityEngine.UI.Slider>();
        Assert.Equal(1, hpBar.value);       // full

        // Each round is a three-hit combo, a heal item, and 15 frames walking right to follow the
        // boss. It stops once the boss dies, at most after 40 rounds.
        for (int i = 0; i < 40 && !boss.IsDeath(); i++) Keys("1 X\n12\n1 X\n12\n1 X\n30\n1 V\n15 RightArrow\n");
        Assert.True(boss.IsDeath());
        Assert.False(P.IsDeath());
        Assert.True(hpBar.value <= 0);
        Assert.True(Time.timeScale < 1);    // the kill fade's slow motion
        // Up to 300 frames for the slow motion to end and the closing talk to open, with time
        // scale back at 1.
        Until(() => area.mState == BossAreaManager.State.ConvasetionEnd, 300);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("サクラ「見事だ……先へ進むがよい」", TextOf("Canvas/Conversation/window/text"));
        Assert.Null(GameObject.Find("Canvas/UI_BossHPBar"));
        // Four Z presses through the closing talk plus 40 frames leave the area in End, the gate
        // playing open and the ACH_0 achievement set.
        Keys("5\n1 Z\n5\n1 Z\n5\n1 Z\n5\n1 Z\n5\n40\n");
        Assert.Equal(BossAreaManager.State.End, area.mState);
        Assert.True(GameObject.Find("BossArea/bossGate").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("open"));
        Steamworks.SteamUserStats.GetAchievement("ACH_0", out bool done);
        Assert.True(done);

        var gate = One<st1Gate>();
        // Until holds RightArrow one frame at a time, up to 400, until the gate reports the player
        // entered.
        Until(() => gate.IsEnter, 400, "RightArrow");
        Assert.True(gate.IsEnter);
        Keys("150\n");
        // The printed scene line shows stage 2 was asked for.
        Assert.Contains("scene: stage2", Out.ToString());
    }

    /// <summary>Walks into the boss area from checkpoint 2 and talks through the opening lines.</summary>
    static void EnterBossFight()
    {
        Put(22.5f);
        Keys("150 RightArrow\n1 Z\n5\n1 Z\n5\n1 Z\n5\n1 Z\n5\n30\n");
        Assert.Equal(BossAreaManager.State.Fight, One<BossAreaManager>().mState);
    }

    [Fact]
    public void TheGatekeeperStopsToShootWhenItDecidesOnAShot()
    {
        Play("stage1", Start);
        EnterBossFight();
        var boss = One<EnemyAIMurasaki>();
        // Up to 480 frames for a needle to appear.
        Until(() => GameObject.Find("needle(Clone)") != null, 480);
        Assert.NotNull(GameObject.Find("needle(Clone)"));
        Assert.Equal(EnemyControll.State.Atk, boss.GetState());
        // The boss shoots in its attack state from more than 1 to the player's right.
        Assert.True(boss.transform.position.x > Pos.x + 1);
    }

    [Fact]
    public void DyingInTheBossFightRestartsItFromCheckpoint2()
    {
        Play("stage1", Start);
        EnterBossFight();
        var boss = One<EnemyAIMurasaki>();
        // With one life left the first hit is fatal; Until waits up to 1200 frames for it.
        P.SetLife(1);
        Until(() => P.IsDeath(), 1200);
        Keys("150\n");
        // After 150 frames the player is back at checkpoint 2, x 23. The area, the boss's spot
        // (30, 0.25), its state and the HP bar are all reset.
        Assert.Equal(23, Pos.x, 2);
        Assert.Equal(BossAreaManager.State.Wait, One<BossAreaManager>().mState);
        Assert.Equal(new Vector2(30, 0.25f), (Vector2)boss.transform.position);
        Assert.Equal(EnemyControll.State.Wait, boss.GetState());
        Assert.Null(GameObject.Find("Canvas/UI_BossHPBar"));
        // Walking in again starts the talk anew.
        Keys("150 RightArrow\n");
        Assert.Equal(BossAreaManager.State.Convasetion, One<BossAreaManager>().mState);
    }
}
