/*
 * A boss whose behaviour is split into phases chosen by remaining life, each running its own state
 * machine over the shared State values. BattleStart moves it out of Phase.Wait, and AIUpdate then
 * dispatches to a per-phase update and changes phase when mLife drops below thresholds computed in
 * Awake. In every phase the Find step picks an attack, such as a melee wind-up, a back-step hop, a
 * tackle, or in Mode4 a leap that lands with shockwaves. mSubState then routes the Jump and Atk
 * frames to the matching code. The leap has its own step variable, mJumpState, which leaves
 * AirStop only when the public JumpDown is called, and a coroutine finishes it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EnemySt2SuperArmor : EnemyControll
{
    public enum Phase
    {
        Wait,
        BattaleStart,//演出中
        Mode1,//接敵～突進開始まで
        Mode2,//突進～空中からの攻撃開始まで
        Mode3,
        Mode4,
        Mode5,
    }
    /// <summary>
    /// Descending life thresholds filled in Awake. AIUpdate compares mLife against entries 0, 1 and
    /// 3 to change phase.
    /// </summary>
    private int[] mTargetLife = new int[5];


    public enum SubState
    {
        Melee = 0,
        Tackle,
        BackStep,
        JumpShockWave,
        ShockWave,
        DoubleMelee,
    }
    /// <summary>
    /// Says which attack the current PreparaAtk, Atk or Jump state belongs to. PreAtkState, the Atk
    /// branches and JumpState all branch on it.
    /// </summary>
    SubState mSubState;

    //JumpShockWave用
    public enum JumpShockWaveState
    {
        Jump,
        AirStop,
        Down,
        End,
    }
    /// <summary>
    /// Step of the leap-and-shockwave attack. It starts at Jump, the enum's first value, and
    /// DelayedShockWaveEnd sets it back to Jump.
    /// </summary>
    JumpShockWaveState mJumpState;

    public Phase mPhase;

    /// <summary>
    /// Horizontal input for the tackle, taken from TargetDir when the wind-up starts so the charge
    /// keeps that direction.
    /// </summary>
    float mTargetDir = 0f;
    public float TackleSpeed = 2f;
    float FRONT_JUMP_HIGHT = 3f;
    public float BackStepSpan = 0.5f;
    /// <summary>
    /// mMoveSpeed as it stood in Awake. Tackle overwrites mMoveSpeed with TackleSpeed, so this
    /// value is restored after a tackle, in AnimeReset and in ReStart.
    /// </summary>
    float mInitMoveSpeed = 0f;

    /// <summary>
    /// Follow-up swings left in Mode4. A value of 1 gives two swings per melee choice, and it is
    /// set back to 1 after the second.
    /// </summary>
    int mAtkCount = 1;
    Vector2 mJumpTargetPos;
    GameObject mShield;
    public GameObject mPressPos;
    /// <summary>
    /// Downward velocity that JumpDown adds to start the fall.
    /// </summary>
    float mPressPower = -5;
    public float JumpPower = 2f;
    public GameObject mAfterImage = null;
    public SpriteRenderer mSpriteRender;
    public BossKillFade mBossKillFade;
    /// <summary>
    /// Seconds until the next tackle afterimage. It starts at 0, so the first grounded tackle frame
    /// spawns one at once.
    /// </summary>
    float DashTimer = 0;
    /// <summary>
    /// Keeps the landing from firing more than once while the End step is polled each frame. It is
    /// cleared by DelayedShockWaveEnd.
    /// </summary>
    bool mIsShockWave;
    int mShackWaveCount = 1;

    private void OnGUI()
    {
    }

    /// <summary>
    /// Plays the hit sound first, then checks mLife as it stands at the call. At 0 or below it
    /// starts the boss-kill fade and death handling and returns. Otherwise it enters the damage
    /// animation and state only when super armor is off, the boss is not in Atk, an animator exists
    /// and it is not already in Damage. Awake turns super armor on.
    /// </summary>
    protected override void DamageFunc(Vector2 atkVec, float damegeVal)
    {
        SoundManager.Ins.SE_Damage();


        if (mLife <= 0)
        {
            mBossKillFade.Play();
            DamageFuncDeath(atkVec);
            return;
        }

        if (!mIsSuperArmor)
        {
            if (mState != State.Atk)
            {
                if (null != mAnim)
                {
                    if (mState != State.Damage)
                    {
                        mAnim.SetBool("IsDamage", true);
                        mState = State.Damage;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only a call made while in Phase.Wait moves the boss to Mode1, which is what lets AIUpdate
    /// run past its early return. That call also sends the current life to the status UI as the bar
    /// maximum. In any other phase only the music call happens.
    /// </summary>
    public void BattleStart()
    {
        SoundManager.Ins.PlayBGM((int)SoundManager.AudioID.BGM02_BOSS);

        if (mPhase == Phase.Wait)
        {
            mPhase = Phase.Mode1;
            if (StatusUIManager.Ins != null)
            {
                StatusUIManager.Ins.SetBossMaxHP(mLife);
            }
            SoundManager.Ins.PlayBGM((int)SoundManager.AudioID.BGM02_BOSS);
        }

    }

    /// <summary>
    /// Puts the boss back in its pre-battle setup: Wait phase and state, shield hidden, life reset
    /// to mSetLife with the UI maximum updated, pre-attack and tackle animator flags cleared, and
    /// the base speed restored. mShield is looked up in Awake, so this needs Awake to have run
    /// first.
    /// </summary>
    public void ReStart()
    {
        mPhase = Phase.Wait;
        mState = State.Wait;
        mShield.SetActive(false);
        mIsBarrier = false;

        mLife = mSetLife;
        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetBossMaxHP(mLife);
        }

        mAnim.SetBool("IsPreAtk", false);
        mAnim.SetBool("IsPreAtkTackle", false);
        mAnim.SetBool("IsTackle", false);
        mAnim.SetTrigger("IsPlayerEnd");

        ResetAtkWaitTime();
        OutLineDraw(false);
        mMoveSpeed = mInitMoveSpeed;
    }

    /// <summary>
    /// Spawns one wave at mShotTrans with speed -dir × mBulletSpeed and x scale -dir. For example,
    /// dir 1 gives a speed of -mBulletSpeed and a scale of -1. ShackWaveUpdate calls it with 1 and
    /// with -1 so waves go both ways.
    /// </summary>
    public void ShockWave(float dir)
    {
        GameObject obj = Util.Instans(GameManager.Ins.mShockWave, mShotTrans.position);
        obj.GetComponent<EnemyBullet>().OnPlaySE = false;
        obj.GetComponent<EnemyBullet>().Setup(mAtk, -dir * mBulletSpeed, 10, false);
        obj.transform.localScale = new Vector3(-dir, 1, 1);
    }
    private void Awake()
    {
        SetUp(EnemyManager.EType.St2SuperArmor);

        // Requires a child named "arm", because transform.Find returns null when no child has that
        // name and reading .gameObject then throws.
        mShield = transform.Find("arm").gameObject;
        mShield.SetActive(false);
        mIsBarrier = false;

        mAtk = 15;
        mMass = 1;

        // Captured after SetUp so that later restores return the speed in place at this point.
        mInitMoveSpeed = mMoveSpeed;

        mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
        Init();

        // With this on, DamageFunc skips the damage reaction.
        mIsSuperArmor = true;

        mState = State.Wait;

        //連続攻撃の切り替えポイント
        float MaxHP = mLife;
        // The starting life is split into fifths by integer division, and entry i is the life
        // minus (i+1) fifths. For example, 103 life gives partVal 20 and thresholds 83, 63, 43, 23
        // and 3, so the remainder stays above the last entry.
        int partVal = (int)MaxHP / 5;

        for (int pointIndex = 0; pointIndex < 5; pointIndex++)
        {
            mTargetLife[pointIndex] =(int)(MaxHP - (partVal * (pointIndex + 1)));
        }
    }

    /// <summary>
    /// Hops only when grounded. dist runs from the player to the boss, so its x sign shows which
    /// side the player is on. A back step uses JumpPower with input away from the player: a boss
    /// right of the player (dist.x &gt;= 0) gets +1. A forward jump uses FRONT_JUMP_HIGHT with
    /// input toward the player. The horizontal input is scaled by mMoveSpeed.
    /// </summary>
    protected void OnJump(bool back_step)
    {
        //ジャンプ処理
        if (controller.collisions.below)
        {
            Vector2 dist = transform.position - GameManager.Ins.mPlayerObj.transform.position;
            dist.y = 1;

            if (back_step)
            {
                velocity.y = JumpPower;

                if (dist.x >= 0)
                {
                    dist.x = 1;
                }
                else
                {
                    dist.x = -1;
                }
            }
            else
            {
                velocity.y = FRONT_JUMP_HIGHT;

                if (dist.x >= 0)
                {
                    dist.x = -1;
                }
                else
                {
                    dist.x = 1;
                }
            }
            SetDirectionalInput(new Vector2(mMoveSpeed * dist.x, 0));
        }
    }

    /// <summary>
    /// Thresholds are tested with strict less-than. With 100 life (thresholds 80, 60, 40, 20, 0),
    /// Mode1 lasts until life drops below 80, then Mode3 until below 40, then Mode4. Each change
    /// sets state Wait, so the new phase first waits for the player search again.
    /// </summary>
    protected override void AIUpdate()
    {
        if (mPhase == Phase.Wait)
        {
            return;
        }
        //接敵中
        if (mPhase == Phase.Mode1)
        {
            PhaceOneUpdate();
            if (mLife < mTargetLife[0])
            {
                mState = State.Wait;
                mPhase = Phase.Mode3;
                AnimeReset();
            }
        }
        //攻撃中
        else if (mPhase == Phase.Mode2)
        {
            Phace2ndUpdate();
            if (mLife < mTargetLife[1])
            {
                AnimeReset();
                BossStage3Manager.Ins.EnemyPoperEnable(false);
                mState = State.Wait;
                mPhase = Phase.Mode3;
            }
        }
        else if (mPhase == Phase.Mode3)
        {
            // Here the threshold is checked before the update. On the frame of the change,
            // Phace3rdUpdate still runs once, starting from the Wait state just set.
            if (mLife < mTargetLife[3])
            {
                AnimeReset();
                mState = State.Wait;
                mPhase = Phase.Mode4;
            }
            Phace3rdUpdate();
        }
        else if (mPhase == Phase.Mode4)
        {

            // Mode4 has no threshold check after it. Phases not handled here, such as BattaleStart
            // or Mode5, do nothing in this method.
            Phace4thUpdate();
        }
    }

    /// <summary>
    /// The phase updates share one shape: CollisionCheak runs first, Wait moves to Default on
    /// detection, Default searches, Find picks an attack, and Jump, PreparaAtk and Atk carry it
    /// out. They differ in how Find picks and how Atk ends.
    /// </summary>
    private void PhaceOneUpdate()
    {
        CollisionCheak();

        switch (mState)
        {
            case State.Wait:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Default;
                }
                break;
            case State.Default:
                PlayerSearch();
                break;
            case State.Find:
                if (controller.collisions.below && mAtkRange.mIsSearch)
                {
                    // The attack timer counts down only while the boss is grounded with the player
                    // in attack range. Out of range the boss tracks instead and the timer holds.
                    mAtkWaitTime -= Time.deltaTime;
                    if (mAtkWaitTime <= 0)
                    {
                        // Random.Range(0, 5) yields 0–4. Values 0–2 (3 in 5) pick a melee wind-up
                        // and 3–4 (2 in 5) a back step.
                        if (Random.Range(0, 5) < 3)
                        {
                            PreMellee();
                        }
                        else
                        {
                            BackStep();
                        }
                    }
                }
                else
                {
                    Tracking();
                }
                break;
            case State.Jump:
                JumpState();
                break;
            case State.PreparaAtk:
                mPreAtkSec -= Time.deltaTime;
                if (mPreAtkSec <= 0)
                {
                    PreAtkState();
                }
                break;
            case State.Atk:
                {
                    // The swing ends once the "atk" animation has left.
                    if (!IsAnime("atk"))
                    {
                        mState = State.Default;
                    }
                }
                break;
            case State.Search:
            case State.Death:
            case State.Damage:
            case State.Back:
            case State.WarpDecoySlash:
                break;
        }
    }
    private void Phace2ndUpdate()
    {
        CollisionCheak();

        switch (mState)
        {
            case State.Wait:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Default;
                }
                break;
            case State.Default:
                PlayerSearch();
                break;
            case State.Find:
                if (controller.collisions.below && mAtkRange.mIsSearch)
                {
                    mAtkWaitTime -= Time.deltaTime;
                    if (mAtkWaitTime <= 0)
                    {
                        PreMellee();
                    }
                }
                else
                {
                    Tracking();
                }
                break;
            case State.Jump:
                JumpState();
                break;
            case State.PreparaAtk:
                mPreAtkSec -= Time.deltaTime;
                if (mPreAtkSec <= 0)
                {
                    PreAtkState();
                }
                break;
            case State.Atk:
                {
                    // In this phase the Melee branch leaves mState at Atk. Within this method only
                    // the Tackle branch can return to Default, through Tackle.
                    switch (mSubState)
                    {
                        case SubState.Melee:
                            break;
                        case SubState.Tackle:
                            { Tackle(); }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case State.Search:
            case State.Death:
            case State.Damage:
            case State.Back:
            case State.WarpDecoySlash:
                break;
        }
    }
    private void Phace3rdUpdate()
    {
        CollisionCheak();

        switch (mState)
        {
            case State.Wait:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Default;
                }
                break;
            case State.Default:
                PlayerSearch();
                break;
            case State.Find:
                if (controller.collisions.below && mAtkRange.mIsSearch)
                {
                    mAtkWaitTime -= Time.deltaTime;
                    if (mAtkWaitTime <= 0)
                    {
                        // Values 0–1 (2 in 5) pick melee, 2–3 (2 in 5) a back step followed by a
                        // tackle, and 4 (1 in 5) a back step alone.
                        int ramdom = Random.Range(0, 5);
                        if (ramdom == 0 || ramdom == 1)
                        {
                            PreMellee();
                        }
                        else if (ramdom == 2 || ramdom == 3)
                        {
                            // BackStep launches the hop and sets Jump, then PreTackle overwrites
                            // mState with PreparaAtk. The tackle therefore winds up during the
                            // hop, and Tackle only advances once the boss is grounded again.
                            BackStep();
                            PreTackle();
                        }
                        else if (ramdom == 4)
                        {
                            BackStep();
                        }
                    }
                }
                else
                {
                    Tracking();
                }
                break;
            case State.Jump:
                JumpState();
                break;
            case State.PreparaAtk:
                mPreAtkSec -= Time.deltaTime;
                if (mPreAtkSec <= 0)
                {
                    PreAtkState();
                }
                break;
            case State.Atk:
                {
                    switch (mSubState)
                    {
                        case SubState.Melee:
                            if (!IsAnime("atk"))
                            {
                                mState = State.Default;
                            }
                            break;
                        case SubState.Tackle:
                            {
                                Tackle();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case State.Search:
            case State.Death:
            case State.Damage:
            case State.Back:
            case State.WarpDecoySlash:
                break;
        }
    }
    private void Phace4thUpdate()
    {
        CollisionCheak();

        switch (mState)
        {
            case State.Wait:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Default;
                }
                break;
            case State.Default:
                PlayerSearch();
                break;
            case State.Find:
                if (controller.collisions.below && mAtkRange.mIsSearch)
                {
                    mAtkWaitTime -= Time.deltaTime;
                    if (mAtkWaitTime <= 0)
                    {
                        // Random.Range(0, 4) gives four outcomes: 0–1 (1 in 2) a melee combo, 2 (1
                        // in 4) a back step plus tackle, and 3 (1 in 4) the leap-and-shockwave
                        // aimed at the player.
                        int ramdom = Random.Range(0, 4);
                        if (ramdom == 0 || ramdom == 1)
                        {
                            PreMellee();
                        }
                        else if (ramdom == 2)
                        {
                            BackStep();
                            PreTackle();
                        }
                        else if (ramdom == 3)
                        {
                            PreShockWave(true);
                        }
                    }
                }
                else
                {
                    Tracking();
                }
                break;
            case State.Jump:
                JumpState();
                break;
            case State.PreparaAtk:
                mPreAtkSec -= Time.deltaTime;
                if (mPreAtkSec <= 0)
                {
                    PreAtkState();
                }
                break;
            case State.Atk:
                {
                    switch (mSubState)
                    {
                        case SubState.Melee:
                            {
                                if (!IsAnime("atk"))
                                {
                                    // mAtkCount starts at 1. After the first swing it drops to 0
                                    // and DoubleMellee queues a second swing at once. After that
                                    // swing the count is 0, so the boss returns to Default and the
                                    // count goes back to 1.
                                    if (mAtkCount == 0)
                                    {
                                        mState = State.Default;
                                        mAtkCount = 1;
                                    }
                                    else
                                    {
                                        mAtkCount--;
                                        DoubleMellee();
                                    }
                                }
                            }
                            break;
                        case SubState.Tackle:
                            {
                                Tackle();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case State.Search:
            case State.Death:
            case State.Damage:
            case State.Back:
            case State.WarpDecoySlash:
                break;
        }
    }
    public void AnimCallDefaultState()
    {
        mState = State.Default;
    }

    /// <summary>
    /// Each frame it first sets zero horizontal input. If the player is not detected it replaces
    /// that with the direction PlayerSetDirGetDir returns; on detection it moves to Find instead.
    /// </summary>
    private void PlayerSearch()
    {
        SetDirectionalInput(new Vector2(0, 1f));
        if (mPlayerSearch.mIsSearch == false)
        {
            SetDirectionalInput(new Vector2(PlayerSetDirGetDir(), 1f));
        }
        else
        {
            mState = State.Find;
        }
    }

    /// <summary>
    /// Clears the wind-up and tackle animator flags, restores the base speed and turns the outline
    /// off. This way a phase change cannot leave a tackle's speed or outline in place.
    /// </summary>
    private void AnimeReset()
    {
        mAnim.SetBool("IsPreAtk", false);
        mAnim.SetBool("IsPreAtkTackle", false);
        mAnim.SetBool("IsTackle", false);
        mMoveSpeed = mInitMoveSpeed;
        OutLineDraw(false);
    }
    /// <summary>
    /// Ends a wind-up. Melee fires the swing trigger and Tackle sets the tackle flag plus outline.
    /// Then the attack timer is reset and the boss enters Atk.
    /// </summary>
    private void PreAtkState()
    {
        mAnim.SetBool("IsPreAtk", false);
        mAnim.SetBool("IsPreAtkTackle", false);
        //通常攻撃
        if (mSubState == SubState.Melee)
        {
            AnimeAddAtkNo();
            mAnim.SetTrigger("IsAtk");
        }
        //突進
        else if (mSubState == SubState.Tackle)
        {
            AnimeAddAtkNo();
            mAnim.SetBool("IsTackle", true);
            OutLineDraw(true);
        }
        ResetAtkWaitTime();
        mState = State.Atk;
    }
    private void ShieldSet()
    {
        mShield.SetActive(true);
        mIsBarrier = true;
    }
    /// <summary>
    /// A one-second wind-up with no horizontal input. The swing itself starts in PreAtkState when
    /// mPreAtkSec runs out.
    /// </summary>
    private void PreMellee()
    {
        mSubState = SubState.Melee;
        mState = State.PreparaAtk;
        mPreAtkSec = 1f;
        PreAtkEffect();
        mAnim.SetBool("IsPreAtk", true);
        SetDirectionalInput(new Vector2(0, 1f));
    }
    /// <summary>
    /// Same as PreMellee but with a zero wind-up and no pre-attack effect. The next PreparaAtk
    /// frame subtracts deltaTime, finds mPreAtkSec &lt;= 0 and swings at once.
    /// </summary>
    private void DoubleMellee()
    {
        mSubState = SubState.Melee;
        mState = State.PreparaAtk;
        mPreAtkSec = 0.0f;
        mAnim.SetBool("IsPreAtk", true);
        SetDirectionalInput(new Vector2(0, 1f));
    }
    /// <summary>
    /// Leaves mState at Jump. Because mSubState is not JumpShockWave, JumpState sends it back to
    /// Find once grounded.
    /// </summary>
    private void BackStep()
    {
        mSubState = SubState.BackStep;
        OnJump(true);
        ResetAtkWaitTime();
        mState = State.Jump;
    }
    /// <summary>
    /// Refills mAtkTime with ATK_TIME, the span that Tackle counts down as the charge duration, and
    /// fixes the charge direction at wind-up time.
    /// </summary>
    private void PreTackle()
    {
        mSubState = SubState.Tackle;
        mAtkTime = ATK_TIME;
        mState = State.PreparaAtk;
        mPreAtkSec = 1f;
        PreAtkEffect();
        mAnim.SetBool("IsPreAtkTackle", true);
        mTargetDir = TargetDir();
    }


    /// <summary>
    /// The afterimage copies the boss's current scale, including any sign flip.
    /// </summary>
    private void SpawnAfterImage()
    {
        GameObject obj = Instantiate(mAfterImage, transform.position, transform.rotation);
        obj.transform.localScale = this.gameObject.transform.localScale;
    }

    /// <summary>
    /// Nothing advances while airborne, so a tackle started during a hop waits for landing. On the
    /// ground it drives at TackleSpeed along mTargetDir and drops an afterimage every 0.05 s. Once
    /// mAtkTime goes below 0 it restores speed, flag and outline and returns to Default.
    /// </summary>
    private void Tackle()
    {
        if (controller.collisions.below)
        {
            mAtkTime -= Time.deltaTime;
            mMoveSpeed = TackleSpeed;
            SetDirectionalInput(new Vector2(mTargetDir, 0));
            DashTimer -= Time.deltaTime;
            if (DashTimer <= 0)
            {
                SpawnAfterImage();
                DashTimer = 0.05f;
            }
            if (mAtkTime < 0.0f)
            {
                mMoveSpeed = mInitMoveSpeed;
                mAnim.SetBool("IsTackle", false);
                mState = State.Default;
                mAtkTime = ATK_TIME;
                OutLineDraw(false);
            }
        }
    }

    /// <summary>
    /// Starts the leap with mIsMoveStop set and the attack timer reset. The landing target is the
    /// player's position when isTargetMode is true; otherwise the previous target is kept. Either
    /// way the target is raised by 1 unit.
    /// </summary>
    private void PreShockWave(bool isTargetMode)
    {
        PlayerSetDirGetDir();

        mState = State.Jump;
        mSubState = SubState.JumpShockWave;
        mIsMoveStop = true;
        ResetAtkWaitTime();
        if (isTargetMode)
        {
            mJumpTargetPos = GameManager.Ins.mPlayerObj.transform.position;
        }
        mJumpTargetPos.y = mJumpTargetPos.y + 1;

    }

    /// <summary>
    /// Chases with input from PlayerSetDirGetDir. mSearchWaitCnt counts down during the chase; at 0
    /// the boss drops back to Default for a fresh search and the count is refilled to 5 seconds.
    /// </summary>
    private void Tracking()
    {
        SetDirectionalInput(new Vector2(PlayerSetDirGetDir(), 1));
        PlayerSetDirGetDir();
        mAnim.SetBool("IsRun", true);
        mSearchWaitCnt -= Time.deltaTime;
        if (mSearchWaitCnt <= 0)
        {
            mState = State.Default;
            mSearchWaitCnt = 5.0f;
        }
    }

    private void JumpState()
    {
        if (mSubState == SubState.JumpShockWave)
        {
            ShackWaveUpdate();
        }
        else
        {
            if (controller.collisions.below)
            {

                mState = State.Find;
            }
        }
    }

    /// <summary>
    /// Tweens the boss to mJumpTargetPos over 1.5 s with DOTween's OutSine easing, then sets
    /// IsJumpDown on the animator when the tween completes.
    /// </summary>
    public void Jump()
    {
        transform.DOMove(new Vector3(mJumpTargetPos.x, mJumpTargetPos.y, 0), 1.5f).SetEase(Ease.OutSine)
        .OnComplete(() =>
        {
            mAnim.SetBool("IsJumpDown", true);
        });

    }


    /// <summary>
    /// The only code that moves mJumpState from AirStop to Down. It releases mIsMoveStop and adds
    /// mPressPower (-5) to the vertical velocity to start the drop.
    /// </summary>
    public void JumpDown()
    {
        mIsMoveStop = false;
        mJumpTargetPos.y = mPressPos.transform.position.y;
        mJumpState = JumpShockWaveState.Down;
        AddVelocity(new Vector3(0, mPressPower, 0));
    }

    /// <summary>
    /// The Jump step fires the IsJump trigger once and parks in AirStop. Down waits for ground and
    /// then moves to End, and End fires the landing.
    /// </summary>
    private void ShackWaveUpdate()
    {
        switch (mJumpState)
        {
            case JumpShockWaveState.Jump:
                mAnim.SetTrigger("IsJump");
                mJumpState = JumpShockWaveState.AirStop;
                break;
            case JumpShockWaveState.AirStop:
                break;
            case JumpShockWaveState.Down:
                if (controller.collisions.below)
                {
                    mJumpState = JumpShockWaveState.End;
                }
                break;
            case JumpShockWaveState.End:
                if (controller.collisions.below)
                {
                    // mIsShockWave stays true through the 1-second delay, so later grounded frames
                    // in End spawn no more waves.
                    if (!mIsShockWave)
                    {
                        mIsMoveStop = true;
                        mIsShockWave = true;
                        SoundManager.Ins.SE_Play(50);
                        ShockWave(1);
                        ShockWave(-1);
                        StartCoroutine(DelayedShockWaveEnd(1));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Setting mJumpState back to Jump here lets the next PreShockWave run the sequence again.
    /// Returning to Find resumes the normal attack choice.
    /// </summary>
    private IEnumerator DelayedShockWaveEnd(float delay)
    {
        yield return new WaitForSeconds(delay); // 待機時間を設定

        mIsShockWave = false;

        mAnim.SetBool("IsJumpDown", false);
        mState = State.Find;
        mIsMoveStop = false;
        mShackWaveCount = 1;
        mJumpState = JumpShockWaveState.Jump;
    }

    /// <summary>
    /// Runs at the start of each phase update, so input set later in the same frame replaces the
    /// zeroed input.
    /// </summary>
    private void CollisionCheak()
    {
        //上か下何かしらにヒットしたら速度を0にリセット
        if (controller.collisions.below)
        {
            SetDirectionalInput(Vector2.zero);
        }
        if (controller.collisions.above || controller.collisions.below)
        {
            mGroundFriction = 0f;

        }
    }
}
