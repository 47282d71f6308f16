using GameHost;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    SoundOption BuildOptions()
    {
        SoundOption so = null;
        Frame.Load(() => { Parts.Sound(); so = Parts.SoundOption(null); });
        Frames(1);
        return so;
    }

    [Fact]
    public void VolumesChangedInTheOptionsAreLoadedBackAfterARestart()
    {
        var so = BuildOptions();
        so.Load();
        Assert.Equal(0.1f, so.mBGMSlider.value, 3);
        so.Open(true);
        so.ChangeBGMVolume(true);
        so.ChangeSEVolume(false);
        so.ChangeSEVolume(false);
        so.ChangeSEVolume(false);
        Frames(1);

        Restart();
        so = BuildOptions();
        so.Load();
        Assert.Equal(0.15f, so.mBGMSlider.value, 3);
        Assert.Equal(0f, so.mSESlider.value, 3);
        Assert.Equal(0.15f, SoundManager.Ins.mBGMVolume, 3);
        Assert.Equal(0f, SoundManager.Ins.mSEVolume, 3);
    }

    [Fact]
    public void TextManagerSavesTheLanguageAndStartsInTheSavedOne()
    {
        Frame.Load(() => Parts.Text());
        Assert.Equal(TextManager.LanguageType.JP, TextManager.Ins.mLanguageType);
        Assert.Equal(0, ES3.Load<int>("LangeageOption"));

        ES3.Save("LangeageOption", (int)TextManager.LanguageType.EN);
        Restart();
        Frame.Load(() => Parts.Text());
        Assert.Equal(TextManager.LanguageType.EN, TextManager.Ins.mLanguageType);
        Assert.Same(TextManager.Ins.mEnFont, TextManager.Ins.GetFont());
    }
}
