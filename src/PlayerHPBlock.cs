/*
 * Shows HP as a row of child Images. The child count is the capacity, the first mMaxDispHP images
 * are visible, and the first mCurHP of those are white while the rest are gray. Start must run
 * before any other call, because it builds the image array.
 */
using UnityEngine;
using UnityEngine.UI;
//タイトルで使っているHPブロック用


//プレイヤーのHPを管理しているやつ
public class PlayerHPBlock : MonoBehaviour
{
    int mMaxHP;
    int mMaxDispHP;
    int mCurHP;
    Image[] mHpImage;

    void Start()
    {
        // Capacity is taken from the number of children, and every child must have an Image.
        mMaxHP = this.transform.childCount;
        this.mCurHP = mMaxHP;

        mHpImage = new Image[mMaxHP];
        for (int i = 0; i < mMaxHP; i++)
        {
            mHpImage[i] = this.transform.GetChild(i).GetComponent<Image>();
        }
    }

    //HPゲージの調整
    public void SetMaxHP(int val)
    {
        //マックス値以上のHPは設定できない
        if (this.mMaxHP < val) return;

        this.mMaxDispHP = val;

        for (int i = 0; i < this.mMaxHP; i++)
        {
            this.mHpImage[i].enabled = false;

        }

        for (int i = 0; i < mMaxDispHP; i++)
        {
            this.mHpImage[i].enabled = true;
            this.mHpImage[i].color = new Color(1, 1, 1);

        }
    }
    /// <summary>
    /// Values above the displayed max are ignored. With 5 shown and val 3, images 0 to 2 are white
    /// and 3 to 4 are gray.
    /// </summary>
    public void SetHP(int val)
    {
        //現在HP量以上のHPを入れようとしているなら
        if (val > mMaxDispHP) return;

        this.mCurHP = val;

        //HPブロックを初期化
        for (int i = 0; i < mMaxDispHP; i++)
        {
            this.mHpImage[i].color = new Color(0.3f, 0.3f, 0.3f);
        }

        for (int i = 0; i < mCurHP; i++)
        {
            this.mHpImage[i].color = new Color(1, 1, 1);
        }

    }
    //HP上昇
    public bool AddHP()
    {
        //最大値ならやめる
        if (mMaxDispHP >= mMaxHP) return false;

        this.mMaxDispHP++;
        this.mCurHP = mMaxDispHP;
        this.SetMaxHP(mMaxDispHP);
        return true;
    }
    //受けたダメージを引く
    public void Damage()
    {
        this.mCurHP--;

        if (mCurHP >= 0)
        {
            this.mHpImage[this.mCurHP].color = new Color(0.3f, 0.3f, 0.3f);
        }
    }
}
