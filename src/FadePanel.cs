/*
 * Fades an Image on this object between transparent and opaque and reports when each fade is done.
 * FadeIn or FadeOut sets the start alpha and a running flag. Update then moves the alpha each
 * frame and, at the limit, clears that flag and sets the matching end flag, which callers poll
 * through Ins.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadePanel : MonoBehaviour
{
    public static FadePanel Ins;

    /// <summary>
    /// Seconds of fade in elapsed, reset to 0.01 when a fade in ends.
    /// </summary>
    public float mCounter = 0.01f;
    //フェードインの時間
    public float mFadeInTime = 2f;

    private Image mMainImage;

    private bool mIsFadeIn = false;
    private bool mIsFadeInEnd = false;


    private bool mIsFadeOut = false;
    private bool mIsFadeOutEnd = false;

    public bool IsFadeInEnd()
    {
        return mIsFadeInEnd;
    }

    public bool IsFadeOutEnd()
    {
        return mIsFadeOutEnd;
    }

    public void SetFadeInEnd(bool f)
    {
        mIsFadeInEnd = f;
    }

    public void SetFadeOutEnd(bool f)
    {
        mIsFadeOutEnd = f;
    }

    public bool IsFading()
    {
        return mIsFadeIn || mIsFadeOut;
    }

    // Use this for initialization
    void Awake()
    {
        Ins = this;
        mMainImage = GetComponent<Image>();
        mMainImage.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Fade in is checked first, so a pending fade out waits while both running flags are set.
        if (mIsFadeIn == true)
        {
            if (mMainImage.color.a < 1)
            {
                Color col = mMainImage.color;
                mCounter = mCounter + Time.deltaTime;
                // 割合を計算
                float fadeRatio = mCounter / mFadeInTime;

                // With mFadeInTime 2, one second in gives mCounter 1.01 and alpha about 0.5; Lerp
                // clamps at 1, and the frame after that ends the fade.
                col.a = Mathf.Lerp(0, 1, fadeRatio);

                mMainImage.color = col;
            }
            else
            {
                mCounter = 0.01f;
                mIsFadeInEnd = true;

                this.mIsFadeIn = false;
            }
        }
        else if (mIsFadeOut == true)
        {
            if (mMainImage.color.a >= 0.0f)
            {
                Color col = mMainImage.color;
                // Drops alpha by one per second regardless of mFadeInTime.
                col.a -= Time.deltaTime;
                mMainImage.color = col;
            }
            else
            {
                mIsFadeOutEnd = true;
                mIsFadeOut = false;
            }
        }
    }

    public void FadeIn()
    {
        mIsFadeIn = true;
        mMainImage.enabled = true;
        mIsFadeInEnd = false;
        Color col = mMainImage.color;
        col.a = 0;
        mMainImage.color = col;
    }

    public void FadeOut()
    {
        mIsFadeOut = true;
        if (mMainImage != null)
        {
            mMainImage.enabled = true;
            mIsFadeOutEnd = false;
            Color col = mMainImage.color;
            col.a = 1;
            mMainImage.color = col;
        }
    }
}
