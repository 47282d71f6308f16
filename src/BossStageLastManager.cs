/*
 * Runs the final boss encounter, with dialogue before and after it, as a state machine stepped in
 * Update. BattleStart acts only from Wait: it calls OpenUI(true) on the player, shows the particle
 * wall and caches the player and its PlayerMove. Update then waits POP_SEC, opens a dialogue and
 * holds directional input at zero until ConvasetionManager reports it done, after which StartState
 * starts the music, boss and HP bar. In Fight it waits for the boss to be dead and its kill fade
 * to finish, plays the closing dialogue, unlocks an achievement and fades to the "ending" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossStageLastManager : MonoBehaviour
{
    public static BossStageLastManager Ins;
    private PlayerMove mPlayerMove;
    private PlayerMove mPlayerBase;

    public GameObject mBossObj;
    public EnemyAIMurasaki mBoss;
    public GameObject mParticleWall;//演出で右側の壁にパーティクル

    public BossKillFade mBossKillFade;//ボスの死亡フェード演出

    private bool mIsBossEnd;
    /// <summary>
    /// Shared by the two timed waits, ConvasetionPre and ConvasetionPreEnd, and reset to zero after
    /// each so the second wait starts from nothing.
    /// </summary>
    private float mWaitTimer;
    private const float POP_SEC = 1.0f;
    private enum State
    {
        Wait,
        ConvasetionPre,
        Convasetion,
        ConvasetionPreEnd,
        ConvasetionEnd,
        Wall,
        Ready,
        Start,
        Fight,
        preEnd,
        End,
        Fade,
    }
    State mState;
    private Player mPlayer;
    public bool IsBossDeath()
    {
        return mIsBossEnd;
    }
    void Awake()
    {
        Ins = this;
    }
    void Start()
    {
        mParticleWall.SetActive(false);
        mState = State.Wait;
        mBoss = mBossObj.GetComponent<EnemyAIMurasaki>();
        // Any music left playing is stopped; the Wait case in Update also stops BGM on any frame
        // it finds it playing.
        SoundManager.Ins.Stop(SoundManager.Type.BGM);
    }
    public void BattleStart()
    {
        if (mState != State.Wait)
        {
            return;
        }
        if (mState == State.End || mState == State.Fight)
        {
            return;
        }
        mState = State.ConvasetionPre;
        var player = GameManager.Ins.mPlayer;
        player.OpenUI(true);
        GameManager.Ins.mPlayer.IsBossArea = true;

        mPlayerBase = GameManager.Ins.mPlayerObj.GetComponent<PlayerMove>();
        mPlayerMove = player.GetComponent<PlayerMove>();
        mPlayer = GameManager.Ins.mPlayer;

        mParticleWall.SetActive(true);
    }

    private IEnumerator StartState()
    {
        // The two 0.1 s waits bracket the gate sound, so the fight begins about 0.2 s after the
        // dialogue ends.
        yield return new WaitForSeconds(0.1f);
        SoundManager.Ins.St1GateOpen();
        yield return new WaitForSeconds(0.1f);
        mState = State.Fight;
        mBoss.BattleStart();
        SoundManager.Ins.PlayBGM((int)SoundManager.BGMType.LastStage);

        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.BossHPSetVisible(true, BossHpIcon.Stage.stage4);
        }
        yield break;
    }
    public void BossBigDamage()
    {
        mBoss.BigDamage();
    }
    public void BattleEnd()
    {
        SoundManager.Ins.Stop(SoundManager.Type.BGM);
    }
    /// <summary>
    /// After a retry, a beaten boss only gets its HP bar and music restored; an unbeaten one is
    /// also reset. Both paths return to Wait.
    /// </summary>
    public void ReStart()
    {
        mParticleWall.SetActive(false);
        if (mIsBossEnd)
        {
            if (StatusUIManager.Ins != null)
            {
                StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage4);
            }
            SoundManager.Ins.PlayBGM((int)SoundManager.BGMType.Stage1);
            mState = State.Wait;
            return;
        }
        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage4);
        }

        mBoss.ReStart();
        SoundManager.Ins.PlayBGM((int)SoundManager.BGMType.Stage1);
        mState = State.Wait;
    }
    public void CallDefaltEnemyState()
    {
        mBoss.SetDefaltState();
    }

    void Update()
    {
        switch (mState)
        {
            case State.Wait:
                if (SoundManager.Ins.IsPlayBGM())
                {
                    SoundManager.Ins.Stop(SoundManager.Type.BGM);
                }
                break;
            case State.ConvasetionPre:
                // Input is zeroed on every frame of the lead-in and the dialogue so the player
                // stays still.
                mPlayerMove.SetDirectionalInput(Vector2.zero);
                mWaitTimer += Time.deltaTime;
                // With POP_SEC at 1.0 the dialogue opens on the first frame where the summed
                // deltas exceed one second, about frame 61 at 60 fps.
                if (mWaitTimer > POP_SEC)
                {
                    mWaitTimer = 0;
                    ConvasetionManager.Ins.OpenMurasaki(8);
                    mState = State.Convasetion;
                }
                break;
            case State.Convasetion:
                mPlayerMove.SetDirectionalInput(Vector2.zero);
                // Polled each frame; once true, the state moves to Wall, which has no Update case,
                // so OpenUI(false) and the coroutine start happen a single time.
                if (ConvasetionManager.Ins.Stage4Update())
                {
                    mState = State.Wall;
                    GameManager.Ins.mPlayer.OpenUI(false);
                    StartCoroutine("StartState");
                }
                break;
            case State.Fight:

                // Both checks are needed so the ending waits for BossKillFade to finish after the
                // boss dies.
                if (mBoss.IsDeath() && mBossKillFade.IsPlayEnd)
                {
                    mIsBossEnd = true;
                    BattleEnd();
                    // The HP bar, closing dialogue, player stop and battle reset all run only when
                    // StatusUIManager exists.
                    if (StatusUIManager.Ins != null)
                    {
                        StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage4);
                        ConvasetionManager.Ins.OpenMurasaki(11);
                        GameManager.Ins.mPlayer.OpenUI(true);
                        GameManager.Ins.mPlayer.StopMove();
                        ConvasetionManager.Ins.Stage4BattaleParamReset();
                    }

                    // The state advances even without StatusUIManager, so the flow still reaches
                    // the closing wait.
                    mState = State.ConvasetionPreEnd;
                }

                break;
            case State.ConvasetionPreEnd:
                GameManager.Ins.mPlayer.OpenUI(true);
                mWaitTimer += Time.deltaTime;
                if (mWaitTimer > POP_SEC)
                {
                    mState = State.ConvasetionEnd;
                    mWaitTimer = 0;
                }
                break;
            case State.ConvasetionEnd:
                // Polled until the closing dialogue reports that it has finished.
                if (ConvasetionManager.Ins.Stage4BattaleEnd())
                {
                    GameManager.Ins.mPlayer.OpenUI(true);
                    GameManager.Ins.mPlayer.StopMove();
                    mState = State.preEnd;
                }
                break;
            case State.preEnd:

                // preEnd lasts one frame: the achievement and scene fade are requested once, then
                // End and Fade follow so neither call repeats.
                GameManager.Ins.UnlockAhivement(3);
                GameManager.Ins.SceneFadeChange("ending");
                mState = State.End;
                break;
            case State.End:
                mState = State.Fade;
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
