/*
 * Enemy behaviour for the BUMBOO type, built on EnemyControll's AIUpdate hook. It stands still
 * until its player search reports a hit, then moves along a fixed diagonal, reversing at walls.
 * After damage it stays still until mDamageSec runs out, then returns to Default.
 */
using UnityEngine;

public class Enemey_Bumboo : EnemyControll
{

    // Use this for initialization
    void Start() 
    {
        Init();
        SetUp(EnemyManager.EType.BUMBOO);
    }
    protected override void OnJump()
    {
    }

    void FixedUpdate() 
    {
    }

    Vector2 mPlayerDir = Vector2.zero;
    protected override void AIUpdate()
    {
        switch (mState)
        {
            case State.Default: 
                //ずっと静止
                SetDirectionalInput(Vector2.zero);

                if (mPlayerSearch.mIsSearch) 
                {
                    // X comes from PlayerSetDirGetDir and Y is fixed at 1. The return value of the
                    // second call is discarded.
                    mPlayerDir = new Vector2(PlayerSetDirGetDir(),1);
                    PlayerSetDirGetDir();
                    mState = State.Find;
                }

                break;
            case State.Find:

                SetDirectionalInput(mPlayerDir);

                //当たったら反転
                if (controller.collisions.right || controller.collisions.left ) 
                {
                    // Multiplying the whole vector by -1 flips Y as well, so (1, 1) becomes (-1,
                    // -1).
                    mPlayerDir *= -1;
                    SetCharDirect((int)mPlayerDir.x);
                }
                break;
            case State.Damage: 
            {
                    //ずっと静止
                    SetDirectionalInput(Vector2.zero);
                    Debug.Log(mDamageSec);
                    mDamageSec -= Time.deltaTime;

                    if (mDamageSec <= 0)
                    {
                        mAnim.SetBool("IsbDamage", false);
                        // Refilled to 1 so the next damage state starts a fresh one-second stun.
                        mDamageSec = 1;

                        ResetAtkWaitTime();
                        ResetPreAtkTime();
                        mState = State.Default;

                    }

                } break;
        }
    }


}
