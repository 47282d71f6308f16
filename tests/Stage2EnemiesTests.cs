using UnityEngine;
using Xunit;

// Stage 2's enemies, each met on its own from the start of the stage: Put() stands the player
// before it, it sees him and its attack costs him a life; then he slashes it until it dies and
// leaves coins and a soul.
public class Stage2EnemiesTests : GameTest
{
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

    /// <summary>Once the player is up again he slashes the enemy to death.</summary>
    static void UpAndSlashToDeath(EnemyControll enemy)
    {
        Keys("40\n");
        SlashToDeath(enemy);
    }

    [Fact]
    public void TheDogWakesChasesThePlayerLungesAtHimAndDiesToSlashes()
    {
        var dog = HitBy<EnemyDog>(1.3f);
        Assert.Equal(EnemyControll.State.Atk, dog.GetState());
        UpAndSlashToDeath(dog);
    }

    [Fact]
    public void TheWheelRollsIntoThePlayerOnToTheStepAndDiesThereToASlash()
    {
        var wheel = HitBy<EnemyWheel>(5.4f);
        Assert.Equal(EnemyControll.State.Atk, wheel.GetState());
        UpAndSlashToDeath(wheel);
    }

    [Fact]
    public void TheBoarChargesThroughThePlayerAndDiesToSlashes()
    {
        var boar = HitBy<EnemyBoar>(9.7f);
        Assert.Equal(EnemyControll.State.Atk, boar.GetState());
        UpAndSlashToDeath(boar);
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
        UpAndSlashToDeath(sickle);
    }
}
