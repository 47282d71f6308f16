/*
 * Keeps the player's current action state, plays the matching Animator state on each change, and
 * ends timed states on their own. Init must supply the Player and Animator before Start plays the
 * wait clip. ChangeState with IsSet arms an exit timer in mCurrentInfo. Update counts it down and,
 * at zero, either switches to the state queued by ChangeNextState or falls back to wait, or to
 * wait or jump after a dash. Pausing freezes the Animator and the timer and makes both change
 * methods ignore requests.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerStateMachine : MonoBehaviour
{
    GUIStyle m_guiStyle = null;
    GUIStyleState m_styleState = null;

    //読み込んでるスクリプト
    private Player mPlayer;
    private Animator mAnim;
    private bool mIsPause = false;

    public enum State
    {
        flat,
        wait,
        run,			// 移動
        jump,			// ジャンプ
        fall,			// 落下

        atk1,
        atk2,
        atk3,
        squat, //しゃがみ
        squat_move, //しゃがんで移動する

        dash, //グラウンドダッシュする
        air_dash,

        air_atk,
        air_atk2,
        air_atk3,

        dash_atk,

        damage,
        death,

        kunai_throw,
        kunai_wrap,

        air_downAtk1,
        up_atk,

    }

    //ゲームで使われているステートをまとめたもの
    public struct StateInfo
    {
        /// <summary>
        /// Before any ChangeState this is flat, the enum's first value, even though Start plays the
        /// wait clip.
        /// </summary>
        public State state;
        /// <summary>
        /// For mCurrentInfo the seconds left before the state times out; for mNextInfo the timer to
        /// arm when the queued state starts.
        /// </summary>
        public float hasExitTime;
        /// <summary>
        /// Animator state name last played, which differs from the enum name for air_dash,
        /// kunai_wrap, dash_atk, up_atk and others.
        /// </summary>
        public string name;
    }
    //次のステート、今のステート
    public StateInfo mNextInfo;
    public StateInfo mCurrentInfo;
    /// <summary>
    /// mIsSet is true while an exit timer runs; mIsNextState is true while a queued state waits for
    /// that timer.
    /// </summary>
    public bool mIsSet = false;
    public bool mIsNextState = false;

    void OnGUI()
    {
    }

    /*
     * 外部から条件をみて動作可能か判定する
     */
    public bool IsPossibleMove()
    {
        // Movement is allowed only in wait or run.
        bool ret = false;
        if (mCurrentInfo.state == State.wait || mCurrentInfo.state == State.run)
        {
            ret = true;
        }
        if (mCurrentInfo.state == State.damage)
        {
            ret = false;
        }

        return ret;
    }

    public void Init(Player p, Animator anime)
    {
        mPlayer = p;
        mAnim = anime;
    }

    public State GetState()
    {
        return mCurrentInfo.state;
    }
    public bool IsDash()
    {
        bool ret = false;

        // Counts the dash attack as a dash too.
        if (mCurrentInfo.state == State.dash || mCurrentInfo.state == State.air_dash || mCurrentInfo.state == State.dash_atk)
        {
            ret = true;
        }
        return ret;
    }

    /**
        しゃがみ系かどうか
     */
    public bool IsSquat()
    {
        bool ret = false;

        if (mCurrentInfo.state == State.squat || mCurrentInfo.state == State.squat_move)
        {
            ret = true;
        }
        return ret;
    }
    /*
     * 攻撃系かどうか
     */
    public bool IsMellee()
    {
        bool ret = false;

        // Ground combo hits plus up and air-down attacks; the air_atk series is reported by
        // IsAirAtk instead.
        if (mCurrentInfo.state == State.atk1 ||
            mCurrentInfo.state == State.atk2 ||
            mCurrentInfo.state == State.atk3 ||
            mCurrentInfo.state == State.up_atk ||
            mCurrentInfo.state == State.air_downAtk1)
        {
            ret = true;
        }

        return ret;
    }

    public bool IsAirAtk()
    {
        bool ret = false;
        if (mCurrentInfo.state == State.air_atk ||
            mCurrentInfo.state == State.air_atk2 ||
            mCurrentInfo.state == State.air_atk3)
        {
            ret = true;
        }
        return ret;
    }

    // Use this for initialization
    void Start()
    {
        // mAnim must already be set by Init here.
        mAnim.Play("wait");
    }

    public void PauseAnime()
    {
        mIsPause = true;
        // Speed 0 freezes the Animator, and Update returns early, so the exit timer also stops.
        mAnim.speed = 0f;
    }

    public void ResumeAnime()
    {
        mIsPause = false;
        mAnim.speed = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (mIsPause == true)
        {
            return;
        }

        //ステートが終了すると実行
        if (mIsSet == true)
        {
            // Example: ChangeState(atk1, true, 0.4f) then ChangeNextState(atk2, 0.5f); about 0.4 s
            // later atk2 starts with its own 0.5 s timer, and after that, with nothing queued, the
            // player returns to wait.
            mCurrentInfo.hasExitTime -= Time.deltaTime;

            if (mCurrentInfo.hasExitTime <= 0.0f)
            {
                mCurrentInfo.hasExitTime = 0.0f;

                if (mIsNextState == true)
                {
                    // Both flags are cleared before the switch so ChangeState can re-arm the timer
                    // and a new state can be queued. If the queued state equals the current one,
                    // ChangeState returns at once and no timer is armed.
                    mIsSet = false;
                    mIsNextState = false;
                    ChangeState(mNextInfo.state, true, mNextInfo.hasExitTime);
                    return;
                }
                else
                {
                    mIsSet = false;
                    mIsNextState = false;

                    if (mCurrentInfo.state == State.air_dash || mCurrentInfo.state == State.dash)
                    {
                        // A timed dash ends by resetting the Player's dash values, then lands in
                        // wait on the ground or jump in the air.
                        this.mPlayer.DashEndSetParam();
                        if (this.mPlayer.mMove.IsGround() == true)
                        {
                            ChangeState(State.wait, false, 0.0f);
                        }
                        else
                        {
                            ChangeState(State.jump, false, 0.0f);
                        }
                    }
                    else
                    {
                        ChangeState(State.wait, false, 0.0f);
                    }
                }
            }
        }
    }

    public void ChangeNextState(State _state, float hasExitTime)
    {
        // Only the first queued state is kept until Update consumes it; later calls are ignored.
        if (mIsNextState == true)
        {
            return;
        }
        if (mIsPause == true)
        {
            return;
        }
        mNextInfo.hasExitTime = hasExitTime;
        mNextInfo.state = _state;
        mIsNextState = true;
    }

    //ステート移行の処理関数
    public void ChangeState(State _state, bool IsSet = false, float HasExitTime = 0.0f)
    {
        // A request for the current state is ignored, leaving any running timer as it is.
        if (mCurrentInfo.state == _state)
        {
            return;
        }
        if (mIsPause == true)
        {
            return;
        }

        // Without IsSet the timer is disarmed, so an untimed state lasts until the next change.
        if (IsSet == true)
        {
            mIsSet = true;
            mCurrentInfo.hasExitTime = HasExitTime;
        }
        else
        {
            mIsSet = false;
        }

        // flat has no case, so ChangeState(flat) only updates the timer flag and leaves the state
        // unchanged.
        switch (_state)
        {
            case State.wait:
                // Entering wait resets the Player's animation parameters and drops any queued
                // state.
                mPlayer.animeParamReset();
                mAnim.Play("wait");
                mCurrentInfo.state = State.wait;
                mCurrentInfo.name = "wait";
                mIsNextState = false;

                break;

            case State.run:
                mAnim.Play("run");
                mCurrentInfo.state = State.run;
                mCurrentInfo.name = "run";

                break;

            case State.jump:
                mAnim.Play("jump");
                mCurrentInfo.state = State.jump;
                mCurrentInfo.name = "jump";

                break;

            case State.fall:
                mAnim.Play("fall");
                mCurrentInfo.state = State.fall;
                mCurrentInfo.name = "fall";

                break;

            case State.atk1:
                mAnim.Play("atk1");
                mCurrentInfo.state = State.atk1;
                mCurrentInfo.name = "atk1";

                break;

            case State.atk2:
                mAnim.Play("atk2");
                mCurrentInfo.state = State.atk2;
                mCurrentInfo.name = "atk2";

                break;

            case State.atk3:
                mAnim.Play("atk3");
                mCurrentInfo.state = State.atk3;
                mCurrentInfo.name = "atk3";

                break;

            case State.damage:
                mAnim.Play("damage");
                mCurrentInfo.state = State.damage;
                mCurrentInfo.name = "damage";

                break;

            case State.death:
                mAnim.Play("death");
                mCurrentInfo.state = State.death;
                mCurrentInfo.name = "death";

                break;

            case State.dash:
                mAnim.Play("dash");
                mCurrentInfo.state = State.dash;
                mCurrentInfo.name = "dash";

                break;

            case State.air_dash:
                // Air dash shares the ground dash clip.
                mAnim.Play("dash");
                mCurrentInfo.state = State.air_dash;
                mCurrentInfo.name = "dash";

                break;

            case State.air_atk:
                mAnim.Play("air_atk1");
                mCurrentInfo.state = State.air_atk;
                mCurrentInfo.name = "air_atk1";

                break;

            case State.air_atk2:
                mAnim.Play("air_atk2");
                mCurrentInfo.state = State.air_atk2;
                mCurrentInfo.name = "air_atk2";

                break;

            case State.air_atk3:
                mAnim.Play("air_atk3");
                mCurrentInfo.state = State.air_atk3;
                mCurrentInfo.name = "air_atk3";
                break;

            case State.dash_atk:
                mAnim.Play("dashAtk");
                mCurrentInfo.state = State.dash_atk;
                mCurrentInfo.name = "dashAtk";

                break;

            case State.squat:
                mAnim.Play("squat");
                mCurrentInfo.state = State.squat;
                mCurrentInfo.name = "squat";

                break;

            case State.squat_move:
                mAnim.Play("squat_move");
                mCurrentInfo.state = State.squat_move;
                mCurrentInfo.name = "squat_move";

                break;

            case State.kunai_throw:
                mAnim.Play("kunai_throw");
                mCurrentInfo.state = State.kunai_throw;
                mCurrentInfo.name = "kunai_throw";

                break;

            case State.kunai_wrap:
                mAnim.Play("kunai_warp");
                mCurrentInfo.state = State.kunai_wrap;
                mCurrentInfo.name = "kunai_warp";
                break;
            case State.air_downAtk1:
                mAnim.Play("airDownAtk1");
                mCurrentInfo.state = State.air_downAtk1;
                mCurrentInfo.name = "airDownAtk1";
                break;
            case State.up_atk:
                mAnim.Play("pUpAtk");
                mCurrentInfo.state = State.up_atk;
                mCurrentInfo.name = "pUpAtk";

                break;
        }
    }

    //ステートの流れをログに残しておくようの配列
    private List<string> mStateLog = new List<string>();
}
