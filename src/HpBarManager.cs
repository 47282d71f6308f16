using UnityEngine;

/// <summary>
/// An enemy's life bar (child "HpBarParent" of the enemy). The bar is its first child; its x scale
/// shows the share of life left.
/// </summary>
public class HpBarManager : MonoBehaviour
{
    Transform mBar;
    float mBarScaleX;
    float mMaxHP;
    float mCurHP;

    void Start()
    {
        mBar = transform.GetChild(0);
        mBarScaleX = mBar.localScale.x;
        mMaxHP = GetComponentInParent<EnemyControll>().mSetLife;
        mCurHP = mMaxHP;
    }

    //受けたダメージを引く
    public void Damage(float val)
    {
        mCurHP -= val;
        if (mCurHP < 0)
        {
            mCurHP = 0;
        }
        Vector3 scale = mBar.localScale;
        scale.x = mBarScaleX * mCurHP / mMaxHP;
        mBar.localScale = scale;
    }

    /// <summary>
    /// Undoes the enemy's left/right flip, so the bar never shows mirrored.
    /// </summary>
    public void SetScale()
    {
        Vector3 scale = transform.localScale;
        scale.x = Mathf.Abs(scale.x) * Mathf.Sign(transform.parent.localScale.x);
        transform.localScale = scale;
    }
}
