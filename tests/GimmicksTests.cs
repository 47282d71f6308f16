using System.Linq;
using UnityEngine;
using Xunit;

// The gimmicks, played from their scenes' builders with the key reader: the input prompt and the
// backgrounds at stage 1's start (after the title's tutorial start), and west of stage 2's start
// the lamp, the switch door and the fire-wisp ring's spawner.
public class GimmicksTests : GameTest
{
    const string Start = "90\n1 Z\n150\n";

    static GameObject Go(string path) => GameObject.Find(path);
    static float X(string path) => Go(path).transform.position.x;
    static float Angle(EnemyAiFire f) => Mathf.Atan2(f.transform.position.x + 6, f.transform.position.y - 0.5f) * Mathf.Rad2Deg;
    static float Alpha(GameObject prompt) => prompt.GetComponent<SpriteRenderer>().color.a;

    [Fact]
    public void TheInputPromptFadesInAtTheStartAndAKeyShowsTheKeyboardPromptInPlaceOfThePads()
    {
        Play("stage1", Start);
        var ui = One<InputSwitchUI>();
        Assert.True(ui.mKeyBoardUI.activeSelf);
        Assert.False(ui.mButtonUI.activeSelf);
        Assert.Equal(1, Alpha(ui.mKeyBoardUI));

        GameManager.Ins.mInpuMode = GameManager.InpuMode.GamePad;   // as a pad's button would
        Keys("1\n");
        Assert.True(ui.mButtonUI.activeSelf);
        Assert.False(ui.mKeyBoardUI.activeSelf);
        Keys("1 RightArrow\n");
        Assert.Equal(GameManager.InpuMode.Keyboard, GameManager.Ins.mInpuMode);
        Assert.True(ui.mKeyBoardUI.activeSelf);
        Assert.False(ui.mButtonUI.activeSelf);

        Keys("80 RightArrow\n30\n");                                  // out of its trigger
        Assert.Equal(0, Alpha(ui.mKeyBoardUI));
    }

    [Fact]
    public void TheBackgroundsMoveWithTheCameraByTheirScrollSpeedAndDepth()
    {
        Play("stage1", Start);
        var cam = Camera.main.transform;
        float c0 = cam.position.x, far = X("BG/bgFar"), middle = X("BG/parallax/bgMiddle"), near = X("BG/parallax/bgNear");
        Keys("90 RightArrow\n");
        float moved = cam.position.x - c0;
        Assert.True(moved > 1);
        Assert.Equal(0.8f * moved, X("BG/bgFar") - far, 2);
        float middleMoved = X("BG/parallax/bgMiddle") - middle, nearMoved = X("BG/parallax/bgNear") - near;
        Assert.True(middleMoved > nearMoved && nearMoved > 0);
    }

    [Fact]
    public void WestOfStage2TheLampLightsTheSwitchOpensTheDoorAndTheSpawnerSendsItsRing()
    {
        Play("stage2", "60\n");
        var fire = One<stoneLight>().transform.Find("fire").gameObject;
        var door = Go("Map/switchDoor");
        Assert.False(fire.activeSelf);
        Assert.True(door.GetComponent<BoxCollider2D>().enabled);

        Keys("180 LeftArrow\n");
        Assert.True(fire.activeSelf);
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
        Assert.Contains("sound: se" + (int)SoundManager.SE.DragonDoor, Out.ToString());
        Assert.True(P.transform.position.x < -3.6f);   // through the doorway

        Put(-6);
        Keys("40\n");
        Assert.Empty(Object.FindObjectsOfType<EnemyAiFire>());
        Keys("30\n");
        var ring = Object.FindObjectsOfType<EnemyAiFire>();
        Assert.Equal(11, ring.Length);
        // An even ring: the wisps stand 36 degrees apart round the spawner.
        float first = Angle(ring[0]);
        Assert.All(ring, f => Assert.InRange(Mathf.Repeat(Angle(f) - first + 1, 36), 0, 2));
        float radius = ring.Max(f => Vector2.Distance(f.transform.position, new Vector2(-6, 0.5f)));
        Keys("30\n");
        Assert.True(ring.Max(f => Vector2.Distance(f.transform.position, new Vector2(-6, 0.5f))) < radius);
    }
}
