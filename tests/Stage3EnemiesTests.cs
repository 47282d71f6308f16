using UnityEngine;
using Xunit;

// Stage 3's enemies, played from the stage's builder: the player starts at checkpoint 0 (x 0,
// facing right) and Put() stands him at a spot near each enemy (ninja x 2, bamboo x 3.5, fire
// wisp x 5 in the air; floor top y 0).
public class Stage3EnemiesTests : GameTest
{
    /// <summary>Stands the player just left of the enemy, its attack over, and slashes it to death.</summary>
    static void KillWithACombo(EnemyControll e)
    {
        Keys("100\n");
        Put(e.transform.position.x - 0.45f);
        SlashToDeath(e);
    }

    [Fact]
    public void TheNinjaSeesThePlayerCloseWindsUpSlashesForALifeAndDiesToACombo()
    {
        Play("stage3", "60\n");
        var ninja = One<E_Ninja>();
        Put(1.5f);
        Keys("5\n");
        Assert.Equal(EnemyControll.State.PreparaAtk, ninja.GetState());
        Until(() => P.GetLife() < 5, 120);
        Assert.Equal(4, P.GetLife());
        Assert.True(ninja.IsAnime("Atk"));
        KillWithACombo(ninja);
    }

    [Fact]
    public void TheBambooHurtsOnContactAndDiesToACombo()
    {
        Play("stage3", "60\n");
        var bamboo = One<Enemey_Bumboo>();
        Put(3);
        Keys("30 RightArrow\n");
        Assert.Equal(4, P.GetLife());
        KillWithACombo(bamboo);
    }

    [Fact]
    public void TheFireWispFloatsAfterThePlayerItSeesBurnsHimForALifeAndDiesToACombo()
    {
        Play("stage3", "60\n");
        var fire = One<EnemyAiFire>();
        Put(4);
        Keys("5\n");
        Assert.Equal(EnemyControll.State.Find, fire.GetState());
        Until(() => P.GetLife() < 5, 300);
        Assert.Equal(4, P.GetLife());
        Assert.True(fire.transform.position.x < 4.5f);
        KillWithACombo(fire);
    }
}
