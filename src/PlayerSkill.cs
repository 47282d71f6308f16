/*
 * Holds the skill gauge value and its maximum and sends each change to StatusUIManager when one
 * exists. Setup must run first: it sets the maximum to the first table entry, 100, and fills the
 * gauge. Until then SetVal and Max do nothing.
 */
using UnityEngine;

public class PlayerSkill : MonoBehaviour
{
    int[] levelTable = new int[] { 100, 120, 140, 160, 180, 200};

    float mSkillValue;
    float mSkillMaxValue;

    bool mIsSetup = false;
    public void Setup()
    {
        mIsSetup = true;
        mSkillMaxValue = levelTable[0];
        mSkillValue = mSkillMaxValue;
    }

    public void SetVal(float val)
    {//スキル回復（セーブロードで保有スキルゲージ＜スキルMax　なるケースがあるようなので刷新）

        if(mIsSetup == false)
        {
            return;
        }

        mSkillValue = val;
        if(StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetSkillVal(mSkillValue);
        }
    }
     



    public float GetCurent()
    {
        return mSkillValue;
    }

    public float GetMax()
    {
        return mSkillMaxValue;
    }

    public void AddVal(int value)
    { //スキルポイントゲット、回復
        mSkillValue += value;
        // Clamped only at the top: adding 30 to 90 with a maximum of 100 gives 100.
        if (mSkillValue >= mSkillMaxValue)
        {
            mSkillValue = mSkillMaxValue;
        }

        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetSkillVal(mSkillValue);
        }
    }

    public void Use(float cost)
    {
        // A cost above the current value changes nothing instead of draining part of it.
        if (cost <= mSkillValue)
        {
            mSkillValue -= cost;
            if (StatusUIManager.Ins != null)
            {
                StatusUIManager.Ins.SetSkillVal(mSkillValue);
            }
        }
    }

    public bool IsUse(float cost,bool animeHide = false)
    {
        if (cost <= mSkillValue)
        {
            return true;
        }

        return false;
    }


    //スキル枠拡張時、スキルコスト
    public void LevelSet(int level) 
    {
        // level indexes the six-entry table, so it must be 0 to 5; level 2 sets a maximum of 140,
        // and Max then refills the gauge.
        mSkillMaxValue = levelTable[level];
        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetSkillMaxVal(mSkillMaxValue,level);
        }

        Max();
    }

    //スキル回復（セーブロードで保有スキルゲージ＜スキルMax　なるケースがあるようなので刷新）
    public void Max()
    {
        SetVal(mSkillMaxValue);
    }

}
