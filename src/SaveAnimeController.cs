using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The save icon: hidden until a save, then fades in and out once.
/// </summary>
public class SaveAnimeController : MonoBehaviour
{
    public float mFadeSec = 0.5f;
    private Image mImage;

    void Awake()
    {
        mImage = GetComponent<Image>();
        SetAlpha(0);
    }

    private void SetAlpha(float a)
    {
        Color col = mImage.color;
        col.a = a;
        mImage.color = col;
    }

    /// <summary>
    /// Always runs 0 to 1 and back, so a save during a fade still ends hidden.
    /// </summary>
    public void FadeInFadeOut()
    {
        DOVirtual.Float(0f, 1f, mFadeSec, SetAlpha).SetLoops(2, LoopType.Yoyo);
    }
}
