using UnityEngine;
using TMPro;

/// <summary>
/// The five screen sizes of the option menu (OptionManager's rows 2 to 6 are choices 0 to 4). A
/// choice is applied at once and saved to Easy Save.
/// </summary>
public class ResolutionOption : MonoBehaviour
{
    public TextMeshProUGUI[] mText;

    private int[] mWidth = new int[5] { 1280, 1600, 1920, 2560, 3840 };
    private int[] mHeight = new int[5] { 720, 900, 1080, 1440, 2160 };

    // The canvases are laid out for a 1920 wide screen.
    private const float BASE_WIDTH = 1920f;

    string mSaveKey = "ResolutionOption";

    public void Open(bool f)
    {
        for (int i = 0; i < mText.Length; i++)
        {
            mText[i].gameObject.SetActive(f);
        }
    }

    /// <summary>
    /// Writes the row labels and fits the canvases to the current screen width.
    /// </summary>
    public void SetUp()
    {
        for (int i = 0; i < mText.Length; i++)
        {
            mText[i].text = mWidth[i] + " x " + mHeight[i];
        }

        CanvasScale(Screen.width);
    }

    private void CanvasScale(int width)
    {
        float scale = width / BASE_WIDTH;
        if (CanvasRoot.Ins != null)
        {
            CanvasRoot.Ins.ResolutionScale(scale);
        }
        if (CanvasRootTitle.Ins != null)
        {
            CanvasRootTitle.Ins.ResolutionScale(scale);
        }
    }

    public void Load()
    {
        if (ES3.KeyExists(mSaveKey))
        {
            int no = ES3.Load<int>(mSaveKey);
            Screen.SetResolution(mWidth[no], mHeight[no], Screen.fullScreen);
            CanvasScale(mWidth[no]);
        }
    }

    public void Select(int no)
    {
        Screen.SetResolution(mWidth[no], mHeight[no], Screen.fullScreen);
        ES3.Save<int>(mSaveKey, no);
        // The new size may only take effect at the end of the frame, so the width comes from the table.
        CanvasScale(mWidth[no]);
    }
}
