/*
 * A ground enemy that stands still and runs a per-frame state machine. While idle it rolls for eye
 * blinks and switches to Find when the player search reports a hit. From Find it starts a wind-up
 * with a pre-attack effect, but only when IsAnime reports "wait", the attack timer has run out and
 * it is grounded. The wind-up counts down mPreAtkSec, then fires the attack trigger and holds
 * still until the "Atk" animation ends, after which it returns to Default.
 */
using UnityEngine;
public class E_Ninja : EnemyControll
{
     /// <summary>
     /// Seconds since the last blink roll, compared against 1 in Default.
     /// </summary>
     float eyeCnt = 0f;

    void Start()
    {
        Init();
        SetUp(EnemyManager.EType.Ninja_woman);
    }
    protected override void AIUpdate()
    {
        switch (mState)
        {
            case State.Wait:
                break;
            case State.Default:
                SetDirectionalInput(Vector2.zero);

                eyeCnt += Time.deltaTime;

                // Once a second has passed, roll 0–2 (int Random.Range excludes its upper bound),
                // so a blink fires on about one roll in three. The counter is set to 0 rather than
                // reduced by 1, so any time past the second is dropped.
                if(eyeCnt >= 1)
                {
                    int trg = Random.Range(0, 3);
                    if (trg == 0)
                    {
                        mAnim.SetTrigger("IsEyeBlink");
                    }
                    eyeCnt = 0;
                }

                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Find;
                }
                break;
            case State.Find:
                {
                    if (mPlayerSearch.mIsSearch == false)
                    {
                        mState = State.Default;
                    }
                    else
                    {
                        // Turns toward the player while standing still for the wind-up check.
                        PlayerSetDirGetDir();

                        SetDirectionalInput(Vector2.zero);
                        if (IsAnime("wait") == true)
                        {
                            if (mAtkWaitTime <= 0)
                            {
                                if (controller.collisions.below)
                                {
                                    mState = State.PreparaAtk;

                                    ResetPreAtkTime();
                                    // The spawned pre-attack effect is removed 2 seconds after
                                    // creation through Unity's delayed Destroy.
                                    Destroy(Util.Instans(GameManager.Ins.mPreAtkEffect, mPreAtkEffPos.transform.position), 2.0f);
                                }
                            }
                        }
                    }
                }

                break;
            case State.PreparaAtk:
                {
                    // Counts down from the value ResetPreAtkTime left when Find switched to
                    // PreparaAtk.
                    mPreAtkSec -= Time.deltaTime;
                    if (mPreAtkSec <= 0)
                    {
                        mAnim.SetTrigger("IsAtk");
                        ResetAtkWaitTime();
                        mState = State.Atk;
                    }
                }
                break;
            case State.Atk:
                {
                    if (IsAnime("Atk") == true)
                    {
                        SetDirectionalInput(Vector2.zero);
                    }
                    else
                    {
                        mState = State.Default;
                    }
                }
                break;
            case State.Search:
                {
                    if (mPlayerSearch.mIsSearch == true)
                    {
                        mState = State.Find;
                    }
                }
                break;
            case State.Damage:
                {
                    SetDirectionalInput(Vector2.zero);
                    // Damage lasts a single frame here: input is cleared and the next frame
                    // resumes from Default.
                    mState = State.Default;
                }
                break;
            case State.Jump:
            case State.Death:
            default:
                break;
        }
    }
}
