/*
 * One block of the skill bar. Setval sets its Slider value and plays a short punch-scale tween on
 * the block and, if present, its handle image. The cached scale is restored when each tween
 * completes. Awake caches the initial scales and finds the handle as the first child of the second
 * child.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class skillBlockSlider : MonoBehaviour
{
    Slider mSlider;
    Image mHundle = null;
    RectTransform mHundleRect;

    Vector3 mHundleInitScal;
    Vector3 mSliderInitScal;

    private void Awake()
    {
        int childCount = this.transform.childCount;
        
        mSlider = this.GetComponent<Slider>();
        mSliderInitScal = this.transform.localScale;
        // A block with fewer than two children has no handle, and mHundle stays null.
        if (2 <= childCount)
        {
            mHundle = this.transform.GetChild(1).GetChild(0).GetComponent<Image>();
            mHundleInitScal = mHundle.transform.localScale;
        }
    }

    public void Setval(float val)
    {
        mSlider.value = val;
        // A value above 1 or below 0 still sets the slider but skips the tweens. So with mVal 2.5
        // and three blocks, only the third block (0.5) animates.
        if (val > 1.0f || val < 0.0f)
        {
            return;
        }

        if (mHundle != null)
        {
            // On completion the handle's scale is set back to the value cached in Awake.
            mHundle.transform.DOPunchScale(new Vector3(1f, 1f, 1f), 0.100f, 10, 1f).OnComplete(() => { init(); });
        }
        
        if(val <= 1.0f)
        {
            this.transform.DOPunchScale(new Vector3(1f, 1f, 1f), 0.100f, 10, 1f).OnComplete(() => { InitSliderScal(); });
        }
        

    }

    void init()
    {
        mHundle.transform.localScale = mHundleInitScal;

    }

    void InitSliderScal()
    {
        this.transform.localScale = mSliderInitScal;
    }
}
