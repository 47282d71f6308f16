/*
 * Drives a UI Slider used as a gauge, widening it and raising its maximum on upgrades and clamping
 * drops at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIValueSlider : MonoBehaviour {

    public float mMaxValue = 100;

    Slider mSlider;
    RectTransform myRect;
    private Vector2 mInitAnchor = new Vector2(1, 1);
    public RectTransform mFillRect;
    public float padding = 0.05f;

    void Awake()
    {
        mSlider = this.GetComponent<Slider>();
        myRect = mSlider.GetComponent<RectTransform>();

        mInitAnchor = myRect.anchorMax;
    }

    public bool IsAdd()
    {
        // Growth is allowed only while the slider's maximum is below mMaxValue.
        if(mMaxValue <= mSlider.maxValue)
        {
            return false;
        }
        return true;
    }

    public void SetMaxValue(float maxHp, int level)
    {
        if(IsAdd() == false)
        {
            return;
        }

        // Width grows from the anchor read in Awake: a start x of 0.3 with padding 0.05 at level 2
        // gives 0.4. The gauge is refilled afterwards.
        float x = mInitAnchor.x + padding * level;
        myRect.anchorMax = new Vector2(x, mInitAnchor.y);
        mSlider.maxValue = maxHp;
        mSlider.value = mSlider.maxValue;
    }

    public void SetValue(float value)
    {
        mSlider.value = value;
        if (mSlider.value <= 0f)
        {
            mSlider.value = 0;
        }
        else
        {
            mSlider.value = value;
        }
    }

    //力ノゲージを引く
    public void SubValue(float value)
    {

        mSlider.value -= value;

        if (mSlider.value <= 0f)
        {
            mSlider.value = 0;
        }
    }
}
