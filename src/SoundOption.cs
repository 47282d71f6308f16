/*
 * Keeps the BGM and SE volume sliders in step with SoundManager and stores them with ES3 under two
 * keys. Load restores the saved values, or 0.1 when neither key exists, and pushes them to
 * SoundManager. SetUp pushes the current slider values. While Open(true) has the menu open, Update
 * copies the sliders into SoundManager every frame and saves a key only when its slider changed
 * since the last frame. ChangeBGMVolume and ChangeSEVolume move a slider by steps of 0.05.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SoundOption : MonoBehaviour
{
    public GameObject mBGMobj;
    public GameObject mSEobj;
    public Slider mBGMSlider;
    public Slider mSESlider;
    public TextMeshProUGUI[] mText;

    /// <summary>
    /// These hold the slider values from the previous open frame, and Update compares against them
    /// so it saves only on change. They start at 0, so a nonzero slider is saved on the first open
    /// frame.
    /// </summary>
    float mOldBGMValue;
    float mOldSEValue;
    bool mIsLoad;

    bool mMenuOpen;

    string mBGMSaveKey = "BGMVolume";
    string mSESaveKey = "SEVolume";

    // Start is called before the first frame update
    void Start()
    {
        if (TextManager.Ins != null)
        {
            ReloadText();
            // Registers ReloadText so the fonts are applied again whenever TextManager invokes its
            // callback.
            TextManager.Ins.SetCallBack(ReloadText);
        }
    }

    public void SetUp()
    {

        if (SoundManager.Ins != null)
        {
            SoundManager.Ins.mBGMVolume = mBGMSlider.value;
            SoundManager.Ins.mSEVolume = mSESlider.value;
        }
    }
    void ReloadText()
    {
        // Returns without setting fonts while TextManager is absent or not ready.
        if (TextManager.Ins==null || TextManager.Ins.IsReady() != true)
        {
            return;
        }
        TextManager.Ins.SetFont(mText);
    }

    public void Open(bool f)
    {
        mMenuOpen = f;
        mBGMobj.SetActive(mMenuOpen);
        mSEobj.SetActive(mMenuOpen);
    }


    public void Load()
    {

        // Both sliders are reset to 0.1 only when neither key exists. If just one key exists, the
        // other slider keeps its current value.
        if (!ES3.KeyExists(mBGMSaveKey) && !ES3.KeyExists(mSESaveKey))
        {
            mBGMSlider.value = 0.1f;
            mSESlider.value = 0.1f;
            // Load uses SoundManager.Ins directly, so the SoundManager instance must exist before
            // Load is called.
            SoundManager.Ins.mBGMVolume = mBGMSlider.value;
            SoundManager.Ins.mSEVolume = mSESlider.value;
            return;
        }
        if (ES3.KeyExists(mBGMSaveKey))
        {
            mBGMSlider.value = ES3.Load<float>(mBGMSaveKey);
        }
        if (ES3.KeyExists(mSESaveKey))
        {
            mSESlider.value = ES3.Load<float>(mSESaveKey);
        }
        SoundManager.Ins.mBGMVolume = mBGMSlider.value;
        SoundManager.Ins.mSEVolume = mSESlider.value;
    }

    public void ChangeBGMVolume(bool add)
    {
        if (add)
        {
            // After the step, any value at or below 0 is pinned to 0. For example, 0.03 - 0.05 =
            // -0.02 becomes 0. The upper end is left to the Slider, which clamps to its own max.
            mBGMSlider.value += 0.05f;
            if (mBGMSlider.value <= 0f)
            {
                mBGMSlider.value = 0f;
            }
        }
        else
        {
            mBGMSlider.value -= 0.05f;
            if (mBGMSlider.value <= 0f)
            {
                mBGMSlider.value = 0f;
            }
        }
    }

    public void ChangeSEVolume(bool add)
    {
        if (add)
        {
            mSESlider.value += 0.05f;
            if (mSESlider.value <= 0f)
            {
                mSESlider.value = 0f;
            }
        }
        else
        {
            mSESlider.value -= 0.05f;
            if (mSESlider.value <= 0f)
            {
                mSESlider.value = 0f;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Nothing is pushed or saved while the menu is closed, so slider changes made then reach
        // SoundManager only on the next open frame or through SetUp.
        if (mMenuOpen == false)
            return;

        if (SoundManager.Ins != null)
        {
            SoundManager.Ins.mBGMVolume = mBGMSlider.value;
            SoundManager.Ins.mSEVolume = mSESlider.value;
            if (mOldBGMValue != mBGMSlider.value)
            {
                ES3.Save<float>(mBGMSaveKey, mBGMSlider.value);
            }
            if (mOldSEValue != mSESlider.value)
            {
                ES3.Save<float>(mSESaveKey, mSESlider.value);
            }

            mOldBGMValue = mBGMSlider.value;
            mOldSEValue = mSESlider.value;
        }
    }
}
