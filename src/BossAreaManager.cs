/*
 * Runs the stage 1 boss encounter as a per-frame state machine. A Player-tagged collider entering
 * the trigger while in Wait opens a conversation, and the states then step through Wall, Ready,
 * Start and Fight while player input is held at zero. When the boss reports death and its kill
 * fade has ended, a closing conversation plays, the gate opens and an achievement unlocks. If the
 * player dies, ReStart runs after two seconds and returns to Wait, resetting the boss only if it
 * has not been beaten. Start finds the boss, gate and door positions as named children, and
 * mPlayerMove and mPlayer are set only on trigger entry.
 */
using UnityEngine;

public class BossAreaManager : MonoBehaviour
{
    private PlayerMove mPlayerMove;             //プレイヤーの移動を制限するため
    private GameObject mCameraArea;             //cameraareaのオブジェ
    private st1Gate mGate;
    public enum State
    {
        Wait,
        Convasetion,
        Wall,
        Ready,
        Start,
        Fight,
        ConvasetionPreEnd,
        ConvasetionEnd,
        preEnd,         //クリア演出中
        End,            //クリア後
        Fade,           //フェードアウト
    }

    /// <summary>
    /// Set once the boss dies in Fight and never cleared by ReStart, so re-entering after a restart
    /// goes from Wall straight to preEnd without a fight.
    /// </summary>
    private bool mIsBossEnd;

    /// <summary>
    /// Cleared on entering Fight so that the boss's BattleStart runs once, on the first Fight
    /// frame.
    /// </summary>
    private bool mHpBarSet;

    public BoxCollider2D mBossPreTalkCol;

    public bool IsBossDeath() { return mIsBossEnd; }

    public Stage1Manager mSt1Manager;


    // Start is called before the first frame update

    void Awake()
    {

    }

    void Start()
    {
        mState = BossAreaManager.State.Wait;
        // These two child positions are passed to the boss's BattleStart as 2D points when the
        // fight begins.
        leftpos = transform.Find("leftPos").gameObject.transform.position;
        rightpos = transform.Find("rightPos").gameObject.transform.position;

        mBoss = transform.Find("EnemyGatekeeper").gameObject.GetComponent<EnemyAIMurasaki>();
        mGate = transform.Find("bossGate").gameObject.GetComponent<st1Gate>();
    }

    /// <summary>
    /// Called from Update after the player has been dead for 2 s; returning to Wait lets the
    /// trigger start the encounter again.
    /// </summary>
    public void ReStart()
    {
        if (!mIsBossEnd)
        {
            mBoss.ReStart();
        }

        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage1);
        }

        SoundManager.Ins.PlayBGM((int)SoundManager.AudioID.BGM01_ST11);

        mState = State.Wait;
    }

    /// <summary>
    /// Ready and Start each wait more than this, so roughly 0.4 s passes between Ready and Fight.
    /// </summary>
    private const float POP_SEC = 0.2f;             //どれだけの待ち時間を追加するか
    private float stateCnt;                         //現在の階層で何秒立っているか
    private Vector3 leftpos;                         //ドア１の初期位置
    private Vector3 rightpos;                        //ドア２の初期位置

    /// <summary>
    /// Accumulates only while the player is dead; at 2 s it is zeroed and ReStart is called.
    /// </summary>
    private float mReStartSec;                      //プレイヤーの死亡時間でどれだけ止まっているか
    private EnemyAIMurasaki mBoss;                  //ボス
    public State mState;
    private Player mPlayer;                         //プレイヤー情報

    /// <summary>
    /// Timer shared by ConvasetionPreEnd and preEnd, and zeroed whenever either of them finishes.
    /// </summary>
    private float wallTime;
    void Update()
    {
        //死亡したら2秒後にリスポーンさせる
        if (mPlayer != null && mPlayer.IsDeath())
        {
            mReStartSec += Time.deltaTime;
            if (mReStartSec >= 2.0f)
            {
                mReStartSec = 0;
                ReStart();
            }
        }

        switch (mState)
        {
            case State.Convasetion:
                mPlayerMove.SetDirectionalInput(Vector2.zero);
                // The state stays here until ConvasetionManager.Ins.Stage1Update returns true.
                if (ConvasetionManager.Ins.Stage1Update())
                {
                    mState = State.Wall;
                    GameManager.Ins.mPlayer.OpenUI(false);
                }
                break;
            case State.Wall:
                mPlayerMove.SetDirectionalInput(Vector2.zero);  //プレイヤーの移動を0にする
                if (mIsBossEnd)
                {
                    mState = State.preEnd;
                }
                else
                {
                    wallTime += Time.deltaTime;
                    wallTime = 0;
                    // Moves on to Ready in the same frame and switches the BGM to the boss track.
                    mState = State.Ready;
                    SoundManager.Ins.PlayBGM((int)SoundManager.AudioID.BGM02_BOSS);
                }
                break;
            case State.Ready:
                mPlayerMove.SetDirectionalInput(Vector2.zero);  //プレイヤーの移動を0にする

                // stateCnt is used by both Ready and Start and is zeroed at each transition, so
                // each state waits its own 0.2 s.
                stateCnt += Time.deltaTime;
                if (stateCnt > POP_SEC)
                {
                    stateCnt = 0;
                    mState = State.Start;
                    if (mBoss != null)
                    {
                        mBoss.Find();
                    }
                }
                break;
            case State.Start:
                stateCnt += Time.deltaTime;
                if (stateCnt > POP_SEC)
                {
                    stateCnt = 0;
                    if (StatusUIManager.Ins != null)
                    {
                        StatusUIManager.Ins.BossHPSetVisible(true, BossHpIcon.Stage.stage1);
                        // The player's UI is closed here only when StatusUIManager exists.
                        mPlayer.OpenUI(false);
                    }
                    mState = State.Fight;
                    mHpBarSet = false;
                }
                break;
            case State.Fight: //ボスとの戦闘       
                if (!mHpBarSet)
                {
                    // The door positions lose their z value when converted to Vector2.
                    mBoss.BattleStart(new Vector2(leftpos.x, leftpos.y), new Vector2(rightpos.x, rightpos.y));
                    mHpBarSet = true;
                }
                // Both conditions must hold, so the state waits out the boss's kill fade until it
                // reports IsPlayEnd before the ending sequence starts.
                if (mBoss.IsDeath() && mBoss.mBossKillFade.IsPlayEnd)       //ボスが死亡したら
                {
                    mIsBossEnd = true;
                    mPlayerMove.SetDirectionalInput(Vector2.zero);  //プレイヤーの移動を0にする
                    if (StatusUIManager.Ins != null)
                    {
                        StatusUIManager.Ins.BossHPSetVisible(false, BossHpIcon.Stage.stage1);
                        ConvasetionManager.Ins.OpenSakuraEnd();
                        //プレイヤーのステータスUIを見えなくし、ボスとの会話を出現
                        GameManager.Ins.mPlayer.OpenUI(true);
                    }
                    mState = State.ConvasetionPreEnd;
                }
                break;
            case State.ConvasetionPreEnd:  //とりあえずテキストぽぽぽーん
                wallTime += Time.deltaTime;
                // A 1 s pause comes before the ending conversation is polled.
                if (wallTime >= 1.0f)
                {
                    mState = State.ConvasetionEnd;
                    wallTime = 0;
                }
                break;
            case State.ConvasetionEnd:  //とりあえずテキストぽぽぽーん
                // Stage1BattaleEnd returning true ends the conversation, closes the UI and moves
                // on to preEnd.
                if (ConvasetionManager.Ins.Stage1BattaleEnd())
                {
                    GameManager.Ins.mPlayer.OpenUI(false);
                    mState = State.preEnd;
                }
                break;
            case State.preEnd:                                            //演出等
                wallTime += Time.deltaTime;
                // After 0.5 s the gate opens and achievement 0 unlocks; End then does nothing
                // further.
                if (wallTime >= 0.5f)
                {
                    wallTime = 0;
                    //ボス部屋を出ることが可能になる
                    SoundManager.Ins.St1GateOpen();
                    mGate.Open();
                    mState = State.End;
                    GameManager.Ins.UnlockAhivement(0);
                }
                break;
            case State.Wait:
                break;
            case State.End:
                break;
            case State.Fade:
                break;
        }
    }

    /// <summary>
    /// Entry is ignored while the title is open, when the state is not Wait, while the game is
    /// paused or while the player's UI is open.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Title.Ins != null)
        {
            if (Title.Ins.IsOpen())
            {
                return;
            }
        }

        if (mState != State.Wait)
        {
            return;
        }
        if (GameManager.Ins.mIsPause)
        {
            return;
        }
        if (GameManager.Ins.mPlayer.IsOpenUI())
        {
            return;
        }
        if (collision.tag == "Player")
        {
            if (mBoss != null)
            {
                mBoss.PlayerLookAt();
            }
            ConvasetionManager.Ins.OpenSakura();
            mState = State.Convasetion;
            Player player = GameManager.Ins.mPlayer;
            player.OpenUI(true);
            player.IsBossArea = true;
            mPlayerMove = player.GetComponent<PlayerMove>();
            mPlayer = player;
            mBossPreTalkCol.enabled = false;

            Debug.Log("ボスエリア入場");
        }
    }
}
