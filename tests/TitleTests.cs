/*
 * Drives the title and its menus through the keys, then checks cursor positions, UI texts, the
 * Title singleton's state, saved keys and the Out log. SaveSlot writes a slot before Play so that
 * the save menu shows it. Calling Restart between two Plays lets a test check what the first run
 * kept: a checkpoint save, the volumes or the language. Menu rows are reached by counting arrow
 * presses from the top row, so every key string depends on the order of the rows.
 */
using GameHost;
using UnityEngine;
using Xunit;

// The title and its menus in stage1: each test starts the program, waits out the title's fade
// (90 frames) and drives the keys a player would press.
public class TitleTests : GameTest
{
    /// <summary>
    /// This constant hides the Title class inside this class, which is why the tests write
    /// global::Title for the class.
    /// </summary>
    const string Title = "90\n";

    /// <summary>
    /// Gives the position of a row's marker; when a row is selected the cursor sits on its marker,
    /// so comparing the two positions checks the selection.
    /// </summary>
    static Vector3 CursorAt(string menu, int row) => GameObject.Find("CanvasTitle/" + menu + "/pos" + row).transform.position;
    static Vector3 Cursor(string menu) => GameObject.Find("CanvasTitle/" + menu + "/cursor").transform.position;

    /// <summary>
    /// Fields that are not set here, such as HPLevel, keep their defaults in the saved info.
    /// </summary>
    static void SaveSlot(string slot, int stage, int checkPoint, int money)
        => ES3.Save(slot, new SaveManager.SaveInfo { StageNo = stage, CheckPoint = checkPoint, Money = money });

    [Fact]
    public void TitleOpensInTutorialModeWithItsFourTextsAndBgm()
    {
        Play("stage1", Title);
        Assert.True(global::Title.Ins.IsOpen());
        Assert.Equal(new[] { "ゲームスタート", "オプション", "言語", "ゲーム終了" },
            new[] { TextOf("CanvasTitle/Title/text0"), TextOf("CanvasTitle/Title/text1"), TextOf("CanvasTitle/Title/text2"), TextOf("CanvasTitle/Title/text3") });
        Assert.Contains("sound: bgm2", Out.ToString());

        // Tutorial mode: start skips the save slots.
        Keys("1 Z\n5\n");
        Assert.Equal(global::Title.State.SaveSlot, global::Title.Ins.GetState());
        // The save menu's text is not found because Find skips inactive objects, which shows that
        // no slot list was opened.
        Assert.Null(GameObject.Find("CanvasTitle/SaveMenu/text0"));
    }

    [Fact]
    public void CursorWrapsBothWays()
    {
        // One UpArrow from the top row wraps to the last row (3), and one DownArrow from there
        // wraps back to row 0.
        Play("stage1", Title + "1 UpArrow\n1\n");
        Assert.Equal(CursorAt("Title", 3), Cursor("Title"));
        Keys("1 DownArrow\n1\n");
        Assert.Equal(CursorAt("Title", 0), Cursor("Title"));
    }

    [Fact]
    public void TutorialStartWalksThePlayerInAndHandsOverControl()
    {
        Play("stage1", Title + "1 Z\n150\n");
        var player = GameManager.Ins.mPlayer;
        // After the 150-frame walk-in, the player stands past the FadeInEnd marker and already
        // takes moves.
        Assert.True(player.transform.position.x > GameObject.Find("Stage1Manager/FadeInEnd").transform.position.x);
        Assert.Equal(Player.InputMode.Move, player.mInputMode);
        Assert.Equal(Stage1Manager.State.GameStart, Object.FindObjectOfType<Stage1Manager>().mState);
        float x = player.transform.position.x;
        Keys("30 RightArrow\n");
        Assert.True(player.transform.position.x > x + 0.3f);
    }

    [Fact]
    public void NewGameOnAnEmptySlotWalksThePlayerIn()
    {
        SaveSlot("Slot2", 1, 0, 0);
        Play("stage1", Title + "1 Z\n5\n");
        // Only Slot2 was written, so the first slot shows the empty text and the second shows its
        // stage.
        Assert.Equal("データなし", TextOf("CanvasTitle/SaveMenu/text0"));
        Assert.Equal("ステージ 1", TextOf("CanvasTitle/SaveMenu/text1"));
        Keys("1 Z\n200\n");
        Assert.Contains("scene: stage1", Out.ToString());
        Assert.Equal(GameManager.SceneLoadType.SaveSlotStartNewGame, GameManager.Ins.GetScneLoadType());
        Assert.Equal(Stage1Manager.State.GameStart, Object.FindObjectOfType<Stage1Manager>().mState);
        Assert.Equal(Player.InputMode.Move, GameManager.Ins.mPlayer.mInputMode);
        Assert.False(global::Title.Ins.IsOpen());
    }

    [Fact]
    public void ACheckpointSavesTheSlotAndLoadingItAfterARestartPutsThePlayerThere()
    {
        Play("stage1", Title + "1 Z\n150\n");
        var player = GameManager.Ins.mPlayer;
        player.SetMoney(120);
        player.AddHP();
        // Walking right reaches checkPoint0, which saves money 120 and the HP level to the slot
        // that the restart then loads.
        Keys("90 RightArrow\n30\n");
        var checkPoint = GameObject.Find("Map/checkPoint0").transform.position;

        Restart();
        Play("stage1", Title + "1 Z\n5\n");
        Assert.Equal("ステージ 1", TextOf("CanvasTitle/SaveMenu/text0"));
        Keys("1 Z\n200\n");
        player = GameManager.Ins.mPlayer;
        Assert.Equal(checkPoint.x, player.transform.position.x, 2);
        Assert.Equal(120, player.GetParam().GetMoney());
        Assert.Equal(1, player.GetParam().GetLevel(PlayerParameter.Type.Hp));
        // One AddHP raises the HP level to 1, and the loaded life is 6.
        Assert.Equal(6, player.GetLife());
        Assert.Equal(Player.InputMode.Move, player.mInputMode);
    }

    [Fact]
    public void DeleteEmptiesASlotAndReturnGoesBackToTheTitle()
    {
        SaveSlot("Slot1", 1, 0, 5);
        Play("stage1", Title + "1 Z\n5\n");
        Assert.True(SaveManager.Ins.IsExistCurentSaveInfo());
        Keys("1 UpArrow\n1\n1 UpArrow\n1\n1 Z\n5\n1 Z\n5\n");
        Assert.False(ES3.KeyExists("Slot1"));
        Assert.False(SaveManager.Ins.IsExistCurentSaveInfo());
        // After the delete, the current save info reads zero money rather than the deleted slot's
        // 5.
        Assert.Equal(0, SaveManager.Ins.GetCurrentSaveInfo().Money);
        Assert.Equal("データなし", TextOf("CanvasTitle/SaveMenu/text0"));

        // This key string picks the return row, which closes the save menu and reopens the title.
        Keys("1 UpArrow\n1\n1 Z\n5\n");
        Assert.True(global::Title.Ins.IsOpen());
        Assert.Null(GameObject.Find("CanvasTitle/SaveMenu/text0"));
    }

    [Fact]
    public void VolumesChangedInTheOptionsAreShownAgainAfterARestart()
    {
        // Row 1 opens the options. RightArrow changes the BGM volume, DownArrow moves to the SE
        // row, and LeftArrow changes the SE volume, ending at 0.15 and 0.05.
        Play("stage1", Title + "1 DownArrow\n1\n1 Z\n5\n1 RightArrow\n1\n1 DownArrow\n1\n1 LeftArrow\n1\n");
        Assert.Equal(0.15f, SoundManager.Ins.mBGMVolume, 3);
        Assert.Equal(0.05f, SoundManager.Ins.mSEVolume, 3);
        // LeftShift backs out of the options to the title.
        Keys("1 LeftShift\n5\n");
        Assert.True(global::Title.Ins.IsOpen());

        Restart();
        Play("stage1", Title + "1 DownArrow\n1\n1 Z\n5\n");
        // After the restart the sliders show the saved volumes, and the sound manager uses them as
        // well.
        Assert.Equal(0.15f, GameObject.Find("Canvas/OptionManager/SoundOption/BGM/Slider").GetComponent<UnityEngine.UI.Slider>().value, 3);
        Assert.Equal(0.05f, GameObject.Find("Canvas/OptionManager/SoundOption/SE/Slider").GetComponent<UnityEngine.UI.Slider>().value, 3);
        Assert.Equal(0.15f, SoundManager.Ins.mBGMVolume, 3);
    }

    [Fact]
    public void AResolutionRowSetsTheScreenAndTheReturnRowGoesBack()
    {
        Play("stage1", Title + "1 DownArrow\n1\n1 Z\n5\n1 DownArrow\n1\n1 DownArrow\n1\n1 Z\n5\n");
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.True(ES3.KeyExists("ResolutionOption"));
        // The title canvas is scaled by 1280 / 1920 ≈ 0.667, the ratio of the new screen width.
        Assert.Equal(1280 / 1920f, GameObject.Find("CanvasTitle").GetComponent<UnityEngine.UI.CanvasScaler>().scaleFactor, 3);
        Assert.Equal("もどる", TextOf("Canvas/OptionManager/return"));

        // This key string moves from the chosen resolution row to the return row and presses it.
        Keys("1 UpArrow\n1\n1 UpArrow\n1\n1 UpArrow\n1\n1 Z\n5\n");
        Assert.True(global::Title.Ins.IsOpen());
    }

    [Fact]
    public void EachLanguageChangesTheTextsAndTheChoiceIsKeptAfterARestart()
    {
        // Two DownArrows select the language row, which is the title's row 2.
        Play("stage1", Title + "1 DownArrow\n1\n1 DownArrow\n1\n1 Z\n5\n");
        Keys("1 DownArrow\n1\n1 Z\n5\n");
        Assert.Equal("English", TextOf("CanvasTitle/LanguageMenu/text1"));
        Keys("1 DownArrow\n1\n1 Z\n5\n");
        Assert.Equal("简体中文", TextOf("CanvasTitle/LanguageMenu/text2"));
        Keys("1 UpArrow\n1\n1 UpArrow\n1\n1 Z\n5\n");
        Assert.Equal("日本語", TextOf("CanvasTitle/LanguageMenu/text0"));
        // The run ends with English chosen, as the title's first text and the language type after
        // the restart both show.
        Keys("1 DownArrow\n1\n1 Z\n5\n1 DownArrow\n1\n1 DownArrow\n1\n1 Z\n5\n");
        Assert.Equal("Game Start", TextOf("CanvasTitle/Title/text0"));

        Restart();
        Play("stage1", Title);
        Assert.Equal("Game Start", TextOf("CanvasTitle/Title/text0"));
        Assert.Equal(TextManager.LanguageType.EN, TextManager.Ins.mLanguageType);
    }

    [Fact]
    public void TheOptionKeyPausesTheGameAndItsMenuOpensTheOptionsAndComesBack()
    {
        Play("stage1", Title + "1 Z\n150\n1 Escape\n5\n");
        Assert.True(GameOptionTopMenu.Ins.IsOpen());
        // A timeScale of 0 stops scaled time while the pause menu is open, and closing the menu
        // with Escape sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        Keys("1 Z\n5\n");
        Assert.Equal(GameOptionTopMenu.State.Option, GameOptionTopMenu.Ins.GetState());
        Assert.NotNull(GameObject.Find("Canvas/OptionManager/SoundOption"));
        Keys("1 LeftShift\n5\n");
        Assert.True(GameOptionTopMenu.Ins.IsOpen());
        Assert.Null(GameObject.Find("Canvas/OptionManager/SoundOption"));
        Keys("1 Escape\n5\n");
        Assert.False(GameOptionTopMenu.Ins.IsOpen());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReturnToTitleFromTheOptionMenuUnpausesAndReloadsTheTitle()
    {
        // Row 1 of the pause menu returns to the title. Afterwards timeScale is 1 again and stage1
        // reloads with the player at (-3, 0.2).
        Play("stage1", Title + "1 Z\n150\n1 Escape\n5\n1 DownArrow\n1\n1 Z\n200\n");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene: stage1", Out.ToString());
        Assert.True(global::Title.Ins.IsOpen());
        Assert.Equal(new Vector3(-3, 0.2f), GameManager.Ins.mPlayer.transform.position);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // One UpArrow wraps to row 3, the quit row, and both the quit flag and the log line are
        // checked.
        Play("stage1", Title + "1 UpArrow\n1\n1 Z\n5\n");
        Assert.True(Frame.QuitRequested);
        Assert.Contains("application: quit", Out.ToString());
    }
}
