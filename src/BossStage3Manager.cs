/*
 * Drives the stage 3 boss fight through a private state enum, and Awake exposes the instance
 * through the static Ins. BattleStart is accepted only in Wait and runs a coroutine that activates
 * the start door, waits, then starts the boss and shows its HP bar. In Fight, Update treats a
 * destroyed boss as its death, stops the BGM and, 2 s later, opens the end door and unlocks an
 * achievement. ReStart hides the HP bar, replays the stage BGM and returns to Wait, resetting the
 * doors, or the boss and its position as well, depending on whether the boss was beaten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossStage3Manager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points to the most recently awakened instance.
    /// </summary>
    public static BossStage3Manager Ins;
    private PlayerMove mPlayerBase;

    public GameObject mBossObj;
    public EnemyPoper mPoper;
    public GameObject mEndDoor;
    public GameObject mStartDoor;
    public GameObject mStartPos;

    public BossKillFade mBossKillFade;

    private bool mIsBossEnd;

    public bool IsBossDeath() { return mIsBossEnd; }

    public void EnemyPoperEnable(bool f)
    {
        mPoper.mIsActive = f;
    }

    // Start is called before the first frame update

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        mState = State.Wait;
        mBoss = mBossObj.GetComponent<EnemySt2SuperArmor>();

        mStartDoor.SetActive(false);
        mEndDoor.SetActive(true);
    }

    private const float POP_SEC = 1;             //どれだけの待ち時間を追加するか

    public EnemySt2SuperArmor mBoss;                //ボス
    private State mState;
    private Player mPlayer;                         //プレイヤー情報

    public void BattleStart()
    {
        if (mState == State.Wait)
        {
            StartCoroutine("StartState");
        }
    }

    /// <summary>
    /// The start door is activated, the gate sound plays after 1 s, and after another 1 s the state
    /// becomes Fight and the boss starts.
    /// </summary>
    IEnumerator StartState()
    {
        mStartDoor.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        SoundManager.Ins.St1GateOpen();
        yield return new WaitForSeconds(1.0f);
        mState = State.Fight;

        mBoss.BattleStart();
        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.BossHPSetVisible(true, BossHpIcon.Stage.stage3);
        }
    }

    public void BattleEnd()
    {
        SoundManager.Ins.Stop(SoundManager.Type.BGM);
    }

    /// <summary>
    /// Both branches hide the HP bar, replay the stage BGM and return to Wait; only an unbeaten
    /// boss is reset and moved back to mStartPos, with the start door deactivated.
    /// </summary>
    public void ReStart()
    {
        if (mIsBossEnd)
        {
            if (StatusUIManager.Ins != null)
            {
                StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage3);
            }
            SoundManager.Ins.PlayBGM((int)SoundManager.AudioID.BGM07_ST31);

            mState = State.Wait;
            mEndDoor.SetActive(true);
        }
        else
        {
            if (StatusUIManager.Ins != null)
            {
                StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage3);
            }
            mBoss.ReStart();
            SoundManager.Ins.PlayBGM((int)SoundManager.AudioID.BGM07_ST31);

            mState = State.Wait;
            mStartDoor.SetActive(false);
            mBoss.gameObject.transform.position = mStartPos.transform.position;
        }
    }

    private enum State
    {
        Wait,
        Wall,
        Ready,
        Start,
        Fight,
        preEnd,         //クリア演出中
        End,            //クリア後
        Fade,           //フェードアウト
    }

        // Update is called once per frame
        float mConter = 0;
    void Update()
    {
        switch (mState)
        {
            case State.Fight:
                // Unity's equality operator treats a destroyed object as null, so the boss's
                // destruction is what signals its death here.
                if (mBoss == null) //ボスが死亡したら
                {
                    mIsBossEnd = true;
                    BattleEnd();
                    StatusUIManager.Ins?.BossHPSetVisible(false, BossHpIcon.Stage.stage3);
                    mState = State.preEnd;
                }
                break;
            case State.preEnd:                                            //演出等
                mConter += Time.deltaTime;
                // Two seconds after the boss's death the end door is deactivated and achievement 2
                // unlocks.
                if (mConter > 2.0f)
                {
                    mConter = 0;
                    //ボス部屋を出ることが可能になる
                    SoundManager.Ins.St1GateOpen();
                    mEndDoor.SetActive(false);
                    mState = State.End;
                    GameManager.Ins.UnlockAhivement(2);
                }
                break;
            case State.Wait:
                break;
            case State.Wall:
                break;
            case State.Ready:
                break;
            case State.Start:
                break;
            case State.End:
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // In every other state, a Player-tagged collider sets the state to Wall and caches the
        // player references.
        if (mState == State.End||mState == State.Fight)
        {
            return;
        }
        if (collision.tag == "Player")
        {
            mState = State.Wall;
            GameManager.Ins.mPlayer.IsBossArea = true;  //ライフゲージ見えなくする用
            mPlayerBase = GameManager.Ins.mPlayerObj.GetComponent<PlayerMove>();
            mPlayer = GameManager.Ins.mPlayer;
        }
    }
}
