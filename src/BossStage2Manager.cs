/*
 * Runs the stage-two boss encounter as a small state machine, published through the static Ins.
 * BattleStart acts only from Wait and runs the StartState coroutine, which shows the start door,
 * plays the gate sound, waits POP_SEC and then moves to Fight and tells the boss to begin. While
 * in Fight, Update polls the boss each frame; on its death it hides the end door, stops the BGM,
 * hides the boss HP bar, unlocks an achievement and returns to Wait. ReStart restores doors, music
 * and UI, and resets the boss only if it has not been beaten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossStage2Manager : MonoBehaviour
{
    public static BossStage2Manager Ins;
    private PlayerMove mPlayerBase;

    public GameObject mBossObj;
    public GameObject mStartDoor;
    public GameObject mEndDoor;

    /// <summary>
    /// Set once the boss dies during Fight and kept through ReStart, which then leaves the boss
    /// alone and only restores the end door.
    /// </summary>
    private bool mIsBossEnd;
    private const float POP_SEC = 1.0f;

    public Enemyst2Boss mBoss;
    private enum State
    {
        Wait,
        Wall,
        Ready,
        Start,
        Fight,
        preEnd,
        End,
        Fade,
    }
    State mState;
    public bool IsBossDeath()
    {
        return mIsBossEnd;
    }
    void Awake()
    {
        Ins = this;
    }
    private Player mPlayer;
    void Start()
    {
        mState = State.Wait;
        mBoss = mBossObj.GetComponent<Enemyst2Boss>();

        mStartDoor.SetActive(false);
        mEndDoor.SetActive(true);
    }
    public void BattleStart()
    {
        if (mState == State.Wait)
        {
            // Started by name, so this string must match the coroutine method's name exactly.
            StartCoroutine("StartState");
        }
    }

    private IEnumerator StartState()
    {
        mStartDoor.SetActive(true);
        SoundManager.Ins.St1GateOpen();

        yield return new WaitForSeconds(POP_SEC);

        mState = State.Fight;
        mBoss.BattleStart();
        yield break;
    }
    public void BattleEnd()
    {
        mEndDoor.SetActive(false);
        SoundManager.Ins.Stop(SoundManager.Type.BGM);
    }
    public void ReStart()
    {
        if (mIsBossEnd)
        {
            if (StatusUIManager.Ins != null)
            {
                StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage2);
            }

            SoundManager.Ins.PlayBGM((int)SoundManager.BGMType.Stage1);
            mState = State.Wait;
            mEndDoor.SetActive(true);
            return;
        }
        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage2);
        }
        mBoss.ReStart();
        SoundManager.Ins.PlayBGM((int)SoundManager.BGMType.Stage1);
        mState = State.Wait;
        mStartDoor.SetActive(false);
    }
    void Update()
    {
        switch (mState)
        {
            case State.Fight:

                if (mBoss.IsDeath())
                {
                    mIsBossEnd = true;
                    BattleEnd();
                    StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage2);
                    // Going back to Wait takes the manager out of the Fight case, so the death
                    // check and achievement unlock run only once.
                    mState = State.Wait;
                    GameManager.Ins.UnlockAhivement(1);
                    return;
                }
                break;
            case State.End:
                mState = State.Fade;
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger entries are ignored mid-battle so the state cannot be pulled out of Fight.
        if (mState == State.End || mState == State.Fight)
        {
            return;
        }
        if (collision.tag == "Player")
        {
            mState = State.Wall;
            GameManager.Ins.mPlayer.IsBossArea = true;

            mPlayerBase = GameManager.Ins.mPlayerObj.GetComponent<PlayerMove>();
            mPlayer = GameManager.Ins.mPlayer;
        }
    }
}
