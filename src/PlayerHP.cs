/*
 * Drives an HP slider normalized to 0 to 1, along with a text label of the current value. SetMaxHP
 * fixes the divisor and fills the bar, and SetHP and SubValue then set or subtract the current
 * value and clamp it at 0.
 */
using UnityEngine;
using UnityEngine.UI;

//プレイヤーのHPバーに使用している。HPバーはもう使っていないので
//要らないかもかもしれない
public class PlayerHP : MonoBehaviour
{
    Slider mSlider;//スライダー参照用
    float mMaxHP; //最大HP
    float mCurHP; //現在のHP
    Text mHeatText;
    Vector2 mMaxHPSize;
    private RectTransform myRect;

    // Use this for initialization
    void Awake()
    {
        mSlider = GetComponent<Slider>();

        //ヒールテキスト
        myRect = this.gameObject.GetComponent<RectTransform>();
        mHeatText = myRect.Find("Heattext").GetComponent<Text>();
    }

    //HPゲージの調整
    public void SetMaxHP(float maxHp)
    {
        // The slider's max is always 1 and its value is the fraction of mMaxHP. Setting max also
        // refills the current value.
        mMaxHP = maxHp;

        if (this.mSlider != null)
        {
            mSlider.maxValue = 1f;
            mSlider.value = mSlider.maxValue;
        }
        mCurHP = maxHp;

        //HPゲージのテキスト
        if (mHeatText != null)
            mHeatText.text = mCurHP.ToString();
    }

    //HPゲージの調整
    public void SetHP(float value)
    {
        if (mSlider == null) return;

        this.mCurHP = value;
        if (mCurHP <= 0)
        {
            this.mCurHP = 0;
            this.mSlider.value = 0;
        }
        else
        {
            // For example, 3 of 5 gives a value of 0.6.
            mSlider.value = mCurHP / mMaxHP;
        }

        //HPゲージのテキスト
        mHeatText.text = mCurHP.ToString();
    }
    //受けたダメージを引く
    public void SubValue(float value)
    {
        // Subtracts from the stored value and redraws the bar with the same clamping and fraction
        // as SetHP.
        mCurHP -= value;

        if (mCurHP <= 0)
        {
            this.mCurHP = 0;
            this.mSlider.value = 0;
        }
        else
        {
            mSlider.value = mCurHP / mMaxHP;
        }

        //HPゲージのテキスト
        mHeatText.text = mCurHP.ToString();
    }

}
