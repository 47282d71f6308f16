/*
 * Drives the fade panel and the sound manager frame by frame and checks what they expose. For the
 * fade, that is the image's alpha and the end flags. For sound, it is the lines the sound manager
 * prints to the captured console, which Lines matches exactly after trimming.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

public class AudioAndFadeTests : GameTest
{
    [Fact]
    public void FadeInRaisesAlphaToOneThenFadeOutLowersIt()
    {
        Prefabs.Register();
        FadePanel panel = null;
        Frame.Load(() => panel = ((GameObject)Object.Instantiate(Resources.Load("Pref/FadeCanvas"))).GetComponent<FadePanel>());
        var image = panel.GetComponent<UnityEngine.UI.Image>();

        panel.FadeIn();
        Frames(60);
        Assert.False(panel.IsFadeInEnd());
        Assert.InRange(image.color.a, 0.4f, 0.6f);
        Frames(70);
        Assert.True(panel.IsFadeInEnd());
        Assert.Equal(1f, image.color.a, 3);

        panel.FadeOut();
        Frames(30);
        Assert.False(panel.IsFadeOutEnd());
        Frames(40);
        Assert.True(panel.IsFadeOutEnd());
        Assert.True(image.color.a < 0);
        // Starting a fade-out again clears the end flag at once, before any frame runs.
        panel.FadeOut();
        Assert.False(panel.IsFadeOutEnd());
    }

    [Fact]
    public void SoundPlaysTheAskedClipAndDropsARepeatWithinTheGuardTime()
    {
        Frame.Load(() => Parts.Sound());
        Frames(1);

        SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);
        // The second call in the same frame prints nothing; after four frames a third call is
        // heard again.
        SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);
        Assert.Single(Lines("sound: se35"));

        Frames(4);
        SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);
        Assert.Equal(2, Lines("sound: se35").Length);

        SoundManager.Ins.PlayBGM(2);
        Assert.True(SoundManager.Ins.IsPlayBGM());
        Assert.Single(Lines("sound: bgm2"));
    }

    string[] Lines(string text) => Out.ToString().Split('\n').Where(l => l.Trim() == text).ToArray();
}
