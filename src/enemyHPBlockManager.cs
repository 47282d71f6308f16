using UnityEngine;

/// <summary>
/// An enemy's life shown as blocks (child "hpPos" of the enemy). Each child is one block; a
/// block is hidden for each point of damage, from the last one.
/// </summary>
public class enemyHPBlockManager : MonoBehaviour
{
    int mCurHP;

    void Start()
    {
        mCurHP = this.transform.childCount;
    }

    //受けたダメージを引く
    public void Damage(int val)
    {
        for (int i = 0; i < val; i++)
        {
            this.mCurHP--;
            if (mCurHP >= 0)
            {
                this.transform.GetChild(mCurHP).gameObject.SetActive(false);
            }
        }
    }
}
