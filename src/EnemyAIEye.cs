/*
 * Charging enemy of the EYE type on the EnemyControll base. Default restores gravity and routes to
 * Find or Search. Find faces the player, and when the attack range detects them, the animator is
 * in Default, the wait timer has expired and the enemy is grounded, it starts a wind-up. After
 * PreAtkSec the attack trigger fires, and during the Atk animation the enemy pushes in the stored
 * direction with super armor. After damage it waits out mDamageSec, re-enables damage collision
 * and returns to Default.
 */
using UnityEngine;

public class EnemyAIEye : EnemyControll
{
    // Use this for initialization
    void Start()
    {
        Init();
        SetUp(EnemyManager.EType.EYE);
    }


    float mAtkDir;
    protected override void AIUpdate()
    {
        switch (mState)
        {


            case State.Default:
                SetDirectionalInput(Vector2.zero);
                gravity = mInitGravity;
                //通常状態なら
                if (mPlayerSearch != null)
                {
                    if (mPlayerSearch.mIsSearch)
                    {
                        mState = State.Find;
                        return;
                    }
                    else
                    {
                        mState = State.Search;
                        return;
                    }
                }
                break;

            case State.Search:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Find;
                    break;
                }
                break;

                case State.Find:
                    if (!mPlayerSearch.mIsSearch)
                    {
                        mState = State.Search;
                        break;
                    }
                    TargetDir();

                    if (mAtkRange.mIsSearch)
                    {
                        SetDirectionalInput(Vector2.zero);
                        mAtkWaitTime -= Time.deltaTime;

                        if (IsAnime("Default") && mAtkWaitTime <= 0 && controller.collisions.below)
                        {
                            mState = State.PreparaAtk;
                            mPreAtkSec = PreAtkSec;
                            // The direction is captured at wind-up, so the charge keeps this
                            // heading even if the player moves during the wind-up.
                            mAtkDir = TargetDir();
                            PreAtkEffect();
                        }
                    }
                    break;

                case State.PreparaAtk:
                    mPreAtkSec -= Time.deltaTime;
                    if (mPreAtkSec <= 0)
                    {
                        mAnim.SetTrigger("IsAtk");

                        ResetAtkWaitTime();
                        mState = State.Atk;
                    }
                    break;

                case State.Atk:
                    if (IsAnime("Atk"))
                    {
                        
                        mIsSuperArmor = true;
                        // This velocity is added on every frame the Atk animation plays, not once,
                        // so the push builds up over the animation.
                        AddVelocity(new Vector2(mAtkDir * 2, 0));
                        break;
                    }
                    else if (mIsSuperArmor)
                    {
                        // The Atk state ends when the animation that set super armor ends, not while
                        // the animator is still on its way from Default to Atk.
                        mIsSuperArmor = false;
                        mState = State.Default;
                    }
                    break;



                case State.Damage:
                {
                        //ずっと静止
                        SetDirectionalInput(Vector2.zero);
                        mDamageSec -= Time.deltaTime;

                        if (mDamageSec <= 0)
                        {
                            mAnim.SetBool("IsDamage", false);

                            SetDamageCollition(true);

                            ResetAtkWaitTime();
                            ResetPreAtkTime();
                            mIsSuperArmor = false;

                            mState = State.Default;
                        }

                    } break;

                case State.Jump: break;
                case State.Death: break;



		}
	}
		
    private void OnGUI()
    {
    }
}
