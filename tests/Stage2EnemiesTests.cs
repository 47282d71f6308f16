using UnityEngine;
using Xunit;

// Stage 2's enemies, each met on its own from the start of the stage: Put() stands the player
// before it, it sees him and its attack costs him a life; then he slashes it until it dies and
// leaves coins and a soul.
public class Stage2EnemiesTests : GameTest
{
    static Player P => GameManager.Ins.mPlayer;
    static T One<T>() where T : Object => Object.FindObjectOfType<T>();
    static void Put(float x) { P.transform.position = new Vector3(x, 0.2f); Keys("1\n"); }
    static void Until(System.Func<bool> cond, int max = 600) { for (int i = 0; i < max && !cond(); i++) Keys("1\n"); }

    /// <summary>Starts stage 2, stands the player at x and waits until the enemy costs him a life.</summary>
    static T HitBy<T>(float x) where T : EnemyControll
    {
        Play("stage2", "60\n");
        var enemy = One<T>();
        Put(x);
        Until(() => P.GetLife() < 5);
        Assert.Equal(4, P.GetLife());
        return enemy;
    }

    /// <summary>Once the player is up again he turns to the enemy and slashes until it dies.</summary>
    static void SlashToDeath(EnemyControll enemy)
    {
        Keys("40\n");
        Keys("2 " + (enemy.transform.position.x < P.transform.position.x ? "LeftArrow" : "RightArrow") + "\n");
        for (int i = 0; i < 6 && !enemy.IsDeath(); i++) Keys("1 X\n20\n");
        Until(() => enemy == null, 60);
        Assert.True(enemy == null);
        Assert.InRange(Object.FindObjectsOfType<MoneyObj>().Length, 5, 10);
        Assert.Single(Object.FindObjectsOfType<SoulItem>());
    }

    [Fact]
    public void TheDogWakesChasesThePlayerLungesAtHimAndDiesToSlashes()
    {
        var dog = HitBy<EnemyDog>(1.3f);
        Assert.Equal(EnemyControll.State.Atk, dog.GetState());
        SlashToDeath(dog);
    }

    [Fact]
    public void TheWheelRollsIntoThePlayerOnToTheStepAndDiesThereToASlash()
    {
        var wheel = HitBy<EnemyWheel>(5.4f);
        Assert.Equal(EnemyControll.State.Atk, wheel.GetState());
        SlashToDeath(wheel);
    }

    [Fact]
    public void TheBoarChargesThroughThePlayerAndDiesToSlashes()
    {
        var boar = HitBy<EnemyBoar>(9.7f);
        Assert.Equal(EnemyControll.State.Atk, boar.GetState());
        SlashToDeath(boar);
    }

    [Fact]
    public void TheSickleMachineThrowsAScytheAtThePlayerInFrontAndDiesToSlashesFromCloseBy()
    {
        Play("stage2", "60\n");
        var sickle = One<EnemySickleMachine>();
        Put(13.2f);
        Until(() => One<EnemyBulletCustom>() != null, 180);
        Assert.Equal(5, P.GetLife());
        Until(() => One<EnemyBulletCustom>() == null, 120);
        Assert.Equal(4, P.GetLife());
        Put(14.05f);
        SlashToDeath(sickle);
    }
}
