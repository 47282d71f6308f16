/*
 * Drives a ground enemy that stays idle until its player search trigger fires and then chases the
 * player. When it is grounded and inside its attack range, it counts down a delay, shows a
 * warning, winds up and lunges toward the player. AIUpdate runs a state machine on the inherited
 * mState, and its timers and animator flags are shared with the base class. Start initializes
 * once, guarded by mIsInit. The Damage state freezes movement until mDamageSec runs out.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EnemyDog : EnemyControll
{


    void Awake()
    {

    }

    /// <summary>
    /// Applies a jump only while mJumpCnt is zero or below and the controller reports ground
    /// contact; it then sets mJumpCnt to 1, so later calls take the else branch.
    /// </summary>
    protected override void OnJump()
    {
        if (mJumpCnt <=0)
        {
            if (controller.collisions.below)
            {

            velocity.y = maxJumpVelocity;
            mJumpCnt = 1.0f;
            mAnim.SetBool("IsJump", false);
            }
      }
        else
        {
            mAnim.SetBool("IsJump", true);
        }
    }


    void Start()
    {  
          
        // Skips setup when the base class has already initialized this enemy, so Init and SetUp
        // run at most once through here.
        if (mIsInit == false)
        {
            Init();
            SetUp(EnemyManager.EType.DOG);
            // Starting in Wait keeps the dog idle until the search trigger first sees the player.
            mState = State.Wait;
            ResetAtkWaitTime();
        }
    }

    protected override void ShootChildFunc()
    {
        // Scales the current velocity by 1.5 on both axes; for example (2, 4) becomes (3, 6).
        velocity= velocity*1.5f;
    }


    protected override void AIUpdate()
    {
        switch (mState)
        {
            case State.Wait:

                // Wait changes to Default once and fires the start animation trigger; the dog does
                // not return to Wait anywhere in this method.
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Default;
                    mAnim.SetTrigger("IsStart");
                }
                break;

            case State.Default:

                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Find;

                    mAnim.SetBool("IsRun", true);


                }
                else
                {
                    mAnim.SetBool("IsRun", false);
                    SetDirectionalInput(new Vector2(0, 0));
                }

                break;

            // The attack delay counts down only while the dog is grounded and the player is in
            // attack range. Leaving the range pauses mAtkWaitTime without resetting it, so a later
            // approach resumes the countdown where it stopped.
            case State.Find:

                //プレイヤーに対して攻撃を行うかプレイヤーを追いかけるか分岐
                if (controller.collisions.below == true && mAtkRange.mIsSearch)
                {
                    SetDirectionalInput(new Vector2(0 , 0));

                    mAnim.SetBool("IsRun", false);
                    mAtkWaitTime -= Time.deltaTime;
                    if (mAtkWaitTime <= 0.0f)
                    {
                        ResetAtkWaitTime();
                        mState = State.PreparaAtk;
                        mPreAtkSec = PreAtkSec;
                        PreAtkEffect();
                        mAnim.SetBool("IsPreAtk",true);
                    }
                }
                else
                {
                    SetDirectionalInput(new Vector2(PlayerSetDirGetDir(), 1));
                    PlayerSetDirGetDir();
                    mAnim.SetBool("IsRun", true);

                    // The chase lasts five seconds of search time and then drops back to Default.
                    // The counter is reset only when it expires, so time left over from an earlier
                    // chase carries into the next one.
                    mSearchWaitCnt -= Time.deltaTime;

                    if (mSearchWaitCnt <= 0.0f)
                    {
                        mState = EnemyControll.State.Default;
                        mSearchWaitCnt = 5.0f;
                    }


                }
                break;

            case State.Back:
                // Moves away from the player with no vertical input, and returns to Find as soon
                // as the dog touches ground.
                SetDirectionalInput(new Vector2(-PlayerSetDirGetDir(), 0));
                PlayerSetDirGetDir();
                if (controller.collisions.below == true)
                {
                    mState = State.Find;
                }
                break;

            case State.PreparaAtk:
                // Holds still for mPreAtkSec, which is loaded from PreAtkSec on entry. When it
                // expires, the dog adds an impulse of four units horizontally toward the player
                // and one unit up.
                mPreAtkSec -= Time.deltaTime;
                SetDirectionalInput(new Vector2(0, 0));
                {
                    if (mPreAtkSec <= 0.0f)
                    {
                        mAnim.SetBool("IsPreAtk", false);
                        AnimeAddAtkNo();
                        mAnim.SetTrigger("IsAtk");
                        mState = State.Atk;
                        AddVelocity(new Vector2(PlayerSetDirGetDir() * 4, 1));
                    }
                }
                break;

            case State.Atk:
                // Super armor lasts only while the "atk" animation is playing; once the animation
                // has ended, the dog drops the armor and returns to Default.
                if (IsAnime("atk") == true)
                {
                    mIsSuperArmor = true;
                    SetDirectionalInput(Vector2.zero);
                }
                else
                {
                    mIsSuperArmor = false;
                    mState = State.Default;
                }
                break;

            case State.Damage:

                SetDirectionalInput(Vector2.zero);
                // When the stun ends, both attack timers are reset, so the next attack starts a
                // full cycle.
                mDamageSec -= Time.deltaTime;
                if (mDamageSec <= 0.0f)
                {
                    mAnim.SetBool("IsDamage", false);
                    ResetAtkWaitTime();
                    ResetPreAtkTime();
                    mIsSuperArmor = false;
                    mState = State.Default;
                }


                break;
        }
    }

    private void PlayerChase()
    {
        // A 0.1-unit horizontal dead zone stops the dog in place when it is level with the player;
        // outside it, the dog runs toward the player.
        if (Mathf.Abs((transform.position - GameManager.Ins.mPlayerObj.transform.position).x) >= 0.1f)
        {
            SetDirectionalInput(new Vector2(PlayerSetDirGetDir(), 1));
            PlayerSetDirGetDir();
            mAnim.SetBool("IsRun", true);
        }
        else
        {
            SetDirectionalInput(new Vector2(0, 0));
            mAnim.SetBool("IsRun", false);
        }
    }
}
