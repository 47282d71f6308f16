/*
 * Trigger-based detector that records whether a player-tagged collider is inside it and whether a
 * Counter_Bullet-layer collider touches it. It tints its own sprite green while searching and red
 * otherwise.
 */
using UnityEngine;

public class EnemySearch : MonoBehaviour
{
    public bool mIsSearch;
    public bool mIsBullet; //カウンターオブジェクトと接触してるかどうか
    GameObject mTarget;
    public Vector3 mTargetPos;
    SpriteRenderer mRender;

    public GameObject GetTarget()
    {
        return mTarget;
    }
    void Start()
    {
        mIsSearch = false;
        mTargetPos = new Vector2(0, 0);
        mRender = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Besides testing the tag, this refreshes mTargetPos to the player's centre whenever a player
    /// collider is seen, including on exit.
    /// </summary>
    private bool IsPlayerType(Collider2D col)
    {
        bool isPlayer = false;
        if (Util.IsPlayerTypeTag(col.tag))
        {
            isPlayer = true;
            mTargetPos = GameManager.Ins.mPlayer.GetCenterPos();
        }
        return isPlayer;
    }

    private bool IsCounterBulletType(Collider2D col)
    {
        bool isCounterBullet = false;
        if (col.gameObject.layer == LayerMask.NameToLayer("Counter_Bullet"))
        {
            isCounterBullet = true;
        }
        return isCounterBullet;
    }
    void Update()
    {
        if (mRender!=null)
        {
            if (mIsSearch)
            {
                mRender.color = Color.green;
                return;
            }
            mRender.color = Color.red;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {

        // Both flags take the entering collider's result, so a non-player entering clears
        // mIsSearch while the player is still inside until Stay sets it again.
        mIsSearch = IsPlayerType(collision);
        mIsBullet = IsCounterBulletType(collision);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Once the player is found, Stay skips the check and leaves mTargetPos as last set.
        if (mIsSearch)
        {
            return;
        }
        mIsSearch = IsPlayerType(collision);

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (IsPlayerType(collision))
        {
            mIsSearch = false;

        }
        if (IsCounterBulletType(collision))
        {
            mIsBullet = false;
        }
    }
}
