/*
 * Patrolling melee enemy on the EnemyControll base, driven by a state machine in AIUpdate. Default
 * immediately hands off to Find or Search. Search walks for about a second, turning back at
 * ledges, then pauses about three seconds and picks a random direction. Find chases the player
 * horizontally and jumps at walls. Once the attack range detects the player, it stops, faces them,
 * and fires the attack trigger when the wait timer has run out in the wait animation.
 */
using UnityEngine;

public class EnemyAIArmor : EnemyControll
{
    private void Awake()
    {
        Init();
    }

    protected override void OnJump()
    {
        // Jumps only from the ground and only while mJumpCnt is zero or less. Setting mJumpCnt to
        // 1 blocks further jumps until something lowers it.
        if (mJumpCnt<=0 && controller.collisions.below)
        {
            velocity.y = maxJumpVelocity;
            mJumpCnt = 1;
        }
    }


    protected override void AIUpdate()
    {
        switch (mState)
        {


//普通にただうろうろする
            case State.Default:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Find;
                    return;
                }
                mState = State.Search;
                break;


// 見つけたら
            case State.Find:
                // Switching to Search does not leave this case, so the rest of the Find logic
                // still runs this frame.
                if(!mPlayerSearch.mIsSearch) 
                {
                    mState = State.Search;
                }

                if (IsAnime("atk"))
                {
                    SetDirectionalInput(Vector2.zero);
                    return;
                }

                if (mAtkRange.mIsSearch)
                {
                    mAtkWaitTime -= Time.deltaTime;
                    SetDirectionalInput(Vector2.zero);

                    // Only the sign of the X offset is kept. If the enemy is right of the player
                    // (diff.x >= 0) it faces -1; otherwise it faces +1.
                    Vector2 diff = transform.position - GameManager.Ins.mPlayerObj.transform.position;
                    if (diff.x >= 0)
                    {
                        diff.x = -1;
                    }
                    else
                    {
                        diff.x = 1;
                    }

                    SetCharDirect((int)diff.x);

                    if (IsAnime("wait") && mAtkWaitTime <= 0)
                    {
                        mAnim.SetTrigger("IsAtk");
                        ResetAtkWaitTime();
                    } 
                    
                }      
                else   
                {
                    Vector3 diff = transform.position - GameManager.Ins.mPlayerObj.transform.position;
                    // Skips steering while the player is within 0.5 units horizontally and the
                    // enemy is no more than 0.5 above them. The previous directional input then
                    // stays in effect.
                    if (!(diff.y <= 0.5 && Mathf.Abs(diff.x) <= 0.5f))
                    { 
                        if (diff.x >= 0)
                        {
                            diff.x = -1;
                        }
                        else
                        {
                            diff.x = 1;
                        }

                        SetDirectionalInput(new Vector2(diff.x, 0));
                        SetCharDirect((int)diff.x);
                    }
                    diff.y = 1;

                    if (controller.collisions.right || controller.collisions.left)
                    {
                        OnJump();
                    }
                }

                break;




// 指定した範囲内で歩く
                case State.Search:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Find;
                }
                if (mSearchCnt >= 0)
                {
                    // 端っこに行ったら反転
                    if (!controller.collisions.oneStepBelow) 
                    {
                        // With no ground one step ahead, the walk is cut short. Setting mSearchCnt
                        // to -1 sends the next frame into the pause branch, with the direction
                        // already flipped.
                        mDir *= -1;
                        mSearchCnt = -1;
                        SetDirectionalInput(new Vector2(mDir, 0));
                        SetCharDirect(mDir);
                        break;
                    }

                    SetCharDirect(mDir);
                    SetDirectionalInput(new Vector2(mDir, 0));
                    mSearchCnt -= Time.deltaTime;
                }
                else
                {
                    SetDirectionalInput(Vector2.zero);
                    if (mSearchWaitCnt >= 0)
                    {
                        mSearchWaitCnt -= Time.deltaTime;
                    }
                    else
                    {
                        // The int overload of Random.Range yields 0 or 1, giving each direction an
                        // even chance.
                        mDir = Random.Range(0, 2) == 0 ? 1 : -1;
                        mSearchWaitCnt = 3;
                        mSearchCnt = 1;
                    }

                }
                break;
        }
    }
}
