/*
 * A clone enemy that delivers one flash slash and then removes itself. Outside code calls
 * CallSlash to start a one-second preparation. PhaseOneUpdate then moves to Atk, and once the
 * "FlashAtk" animation stops it spawns green smoke and destroys the object. FlashSlash raycasts
 * toward the player, places a short-lived damage object at the midpoint and teleports the clone
 * forward. A heavy hit taken outside an attack staggers it for seven seconds, and the stagger also
 * ends in the preparation state. The state machine runs only in Phase.one, and AIUpdate shuts
 * everything down while the player is dead.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyAIMurasakiBunshin : EnemyControll
{
    private enum Phase
    {
        one,
        tow,
        three
    }

    private Phase mPhase;
    bool mIsStart;
    int m2ndLife;
    int m3ndLife;
    bool mIsDeathSetUp;
    public enum JumpAtkState
    {
        wait,
        rockon,
        jump,
        atk
    }

    private enum WarpType
    {
        Up,
        Back
    }

    private enum AtkState
    {
        Melee,
        Counter,
        Roll,
        Shot,
        VarticalRay,
        Homing,
        FlashSlash,
        DownSlash,
        ShockWave,
        None
    }

    private enum AtkSubState
    {
        step1,
        step2
    }

    AtkState mAtkState = AtkState.None;
    AtkSubState mAtkSubState;

    [SerializeField,Tooltip("一閃：範囲")]
#pragma warning disable CS0649 // Field 'EnemyAIMurasakiBunshin.mFlashSlashRange' is never assigned to, and will always have its default value 0
    public float mFlashSlashRange=1;
#pragma warning restore CS0649 // Field 'EnemyAIMurasakiBunshin.mFlashSlashRange' is never assigned to, and will always have its default value 0

    [SerializeField, Tooltip("一閃：構え時間")]
#pragma warning disable CS0169 // The field 'EnemyAIMurasakiBunshin.mFlashSlashWaitTime' is never used
#pragma warning disable IDE0044 // Add readonly modifier
    public float mFlashSlashWaitTime=1;
#pragma warning restore IDE0044 // Add readonly modifier
#pragma warning restore CS0169 // The field 'EnemyAIMurasakiBunshin.mFlashSlashWaitTime' is never used

    [SerializeField, Tooltip("一閃：斬り終わった後の余韻の時間")]
#pragma warning disable CS0169 // The field 'EnemyAIMurasakiBunshin.mFlashSlashEndTime' is never used
#pragma warning disable IDE0044 // Add readonly modifier
    public float mFlashSlashEndTime=1;
#pragma warning restore IDE0044 // Add readonly modifier
#pragma warning restore CS0169 // The field 'EnemyAIMurasakiBunshin.mFlashSlashEndTime' is never used

    enum FlashState
    {
        wait,
        slash
    }

    [SerializeField,Header("一閃パラメーター")]
#pragma warning disable CS0649 // Field 'EnemyAIMurasakiBunshin.mFlashState' is never assigned to, and will always have its default value EnemyAIMurasakiBunshin.FlashState.wait
    FlashState mFlashState;
#pragma warning restore CS0649 // Field 'EnemyAIMurasakiBunshin.mFlashState' is never assigned to, and will always have its default value EnemyAIMurasakiBunshin.FlashState.wait

    [SerializeField, Tooltip("一閃：当たり判定マスク（触るな！）")]
#pragma warning disable CS0649 // Field 'EnemyAIMurasakiBunshin.mFlashSlashMask' is never assigned to, and will always have its default value 0
    public LayerMask mFlashSlashMask;
#pragma warning restore CS0649 // Field 'EnemyAIMurasakiBunshin.mFlashSlashMask' is never assigned to, and will always have its default value 0

    public JumpAtkState mJumpAtkState;
    Vector2 mTargetPos;
    Vector2 mStartPos;
    int atkDir=1;

    bool m_isCounter;

    protected override void OnJump()
    {
        if (controller.collisions.below)
        {
            velocity.y = maxJumpVelocity;
        }
    }

    private void Awake()
    {
        SetUp(EnemyManager.EType.EYE);
        Init();
        float life = mLife;
        mInitGravity = gravity;
        // Thresholds are truncated by the int cast; for example, mLife 100 gives 70 and 40, and
        // mLife 15 gives 10 and 6.
        m2ndLife = (int)(life * 0.7f);
        m3ndLife = (int)(life * 0.4f);
        mIsStart = false;
        // mIsStart is cleared and then set again straight away, so the clone always begins
        // started, with mInitGravity taken from the current gravity.
        BattleStart();
    }

    GameObject mFlashSlashPref;
    void Start()
    {
        // Resources.Load returns null when nothing exists at this path, and
        // FlashSlashDamageInstance would then instantiate from null.
        mFlashSlashPref = Resources.Load("Pref/enemyBullet/FlashSlash") as GameObject;
        mState = State.Wait;
        PlayerSetDirGetDir();
        // The spawn point is recorded once here, after Awake has already run SetUp and Init.
        mStartPos = transform.position;
        OutLineDraw(true);
    }

    protected override void DamageFunc(Vector2 atkVec, float damegeVal)
    {
        SoundManager.Ins.SE_Damage();
        // The death sequence runs first; the IsDeath check below then stops the stagger logic for
        // a dead clone.
        if (mLife <= 0)
        {
            DamageFuncDeath(atkVec);
            gravity = mInitGravity;
            mStopCalcuVel = false;
            mAnim.SetTrigger("IsDeath");
            mBodyCol.EnableCollider(false);
            AnimFlagReset();
            Death();
            Debug.Log("damage_death");
        }

        if (IsDeath())
        {
            return;
        }


        // In phase three, hits still cost life but never interrupt the clone.
        if (mPhase==Phase.three)
        {
            return;
        }

        // A stagger needs all four conditions: not attacking, animator present, not already
        // staggered and a damage value of at least 3. Smaller hits leave the state untouched.
        if (mState != State.Atk)
        {
            if (mAnim != null)
            {
                if (mState != State.Damage)
                {
                    if (damegeVal >= 3)
                    {
                        // The stagger lasts seven seconds, counted down in the Damage branch of
                        // PhaseOneUpdate.
                        mDamageSec = 7;
                        SetDamageCollition(false);
                        mAnim.SetBool("IsDamage", true);
                        mAnim.SetBool("IsDamageWait", true);
                        mAnim.SetBool("IsRollAtk", false);
                        mAnim.SetBool("IsRun", false);
                        mAnim.SetBool("IsShot", false);
                        mAnim.SetBool("IsHoming", false);
                        mAnim.ResetTrigger("IsOneAtk");
                        mState = State.Damage;
                        mIsDamageCounter = true;
                    }
                }
            }
            
        }
    }

    public void Find()
    {
        mAnim.SetTrigger("IsFind");
        mAnim.ResetTrigger("IsStartWait");
    }
    public void PlayerLookAt()
    {
        PlayerSetDirGetDir();
    }


    public void BattleStart()
    {
        mIsStart = true;
        mInitGravity = gravity;
    }

    void DamageCall()
    {
        Damage(out _, out _, 1, Player.AtkType.Default, Random.Range(0, 100),2, new Vector2(0, 0));
    }


    void AnimFlagReset()
    {
        mAnim.SetBool("IsDamageWait", false);
        mAnim.SetBool("IsDamage", false);
        mAnim.SetBool("IsRollAtk", false);
        mAnim.SetBool("IsRun", false);
        mAnim.SetBool("IsShot", false);
        mAnim.SetBool("IsHoming", false);
        mAnim.ResetTrigger("IsOneAtk");
        mAnim.SetBool("IsVarticlaRay", false);
    }

    public void SetDefaltState()
    {
        mState = State.Default;
        mAtkState = AtkState.None;
        AnimFlagReset();
    }
   
    public void FlashSlash()
    {
        Vector2 rayPos = mShotTrans.position;
        // The sign from GetPlayerDir picks left or right, so the slash always reaches toward the
        // player.
        Vector2 vec = new(GetPlayerDir() * mFlashSlashRange, 0);
        Vector2 pos = rayPos + vec;
        Vector2 vecR = new(GetPlayerDir(), 0);

        // Example with the shot point at x 0, direction +1 and range 4. With no hit, the damage
        // object lands at x 2 and the clone moves to x 4. With a hit at x 3, the damage object
        // lands at x 1.5 and a second cast runs from x 3 to x 5.
        RaycastHit2D hit = Physics2D.Raycast(rayPos, vecR, mFlashSlashRange, mFlashSlashMask);
        if (hit)
        {
            float midX = (rayPos.x + hit.transform.position.x) / 2;
            FlashSlashDamageInstance(midX ,6);

            float halfRange = mFlashSlashRange / 2;
            rayPos = new Vector2(hit.transform.position.x, transform.position.y);
            vec = new Vector2(vecR.x * halfRange, 0);
            pos = rayPos + vec;

            // A second cast of half the range past the first hit keeps the clone from landing
            // inside a further obstacle. It starts inside the first hit, which it must not meet again.
            bool startIn = Physics2D.queriesStartInColliders;
            Physics2D.queriesStartInColliders = false;
            hit = Physics2D.Raycast(rayPos,vecR,halfRange, mFlashSlashMask);
            Physics2D.queriesStartInColliders = startIn;
            if (hit)
            {
                // A second hit at x 4.5 places the clone half a unit before it, at x 4.0;
                // otherwise it lands at x 5.
                transform.position = new Vector2(hit.transform.position.x - 0.5f * vecR.x, transform.position.y);
            }
            else
            {
                transform.position = pos;
            }
        }
        else
        {
            float midX = (rayPos.x + pos.x) / 2;
            FlashSlashDamageInstance(midX, 6);

            // Only x changes here, so the clone keeps its height rather than taking the shot
            // point's height.
            transform.position = new Vector2(pos.x, transform.position.y);
        }
    }

    protected override void AIUpdate()
    {
        //死亡演出なら処理させない
        if (GameManager.Ins.mPlayer.IsDeath())
        {
            mPhase = Phase.one;
            gravity=mInitGravity;
            mStopCalcuVel = false;
            mAnim.SetBool("IsRollAtk", false);
            SetDirectionalInput(new Vector2(0, 0));
            mAnim.SetTrigger("IsStartWait");
            mBodyCol.EnableCollider(false);
        }
        if (GameManager.Ins.mPlayer.IsDeath())
        {
            return;
        }

        Vector2 rayPos = mShotTrans.position;
        
        if (!DebugTextHide)
        {
            // The yellow debug ray has the same origin, direction and length as the first flash
            // slash cast.
            Debug.DrawRay(rayPos,new Vector2(GetPlayerDir()*mFlashSlashRange,0),Color.yellow);
        }
        if (mPhase==Phase.one)
        {
            PhaseOneUpdate();
        }
    }


    void AtkFlagReset()
    {
        mAnim.SetBool("IsShot", false);
        mAnim.SetBool("IsHoming", false);
        mAnim.SetBool("IsVarticalRay", false);
        mAtkState = AtkState.None;
    }

    void AtkDefReset()
    {
        // The order matters because AtkFlagReset sets mAtkState to None, and the next lines
        // overwrite it with Melee.
        AtkFlagReset();
        mAtkTime = 0;
        mAtkState = AtkState.Melee;
        mState = State.Default;
    }

    public void CallPreAtkEffect()
    {
        PreAtkEffect();
    }

    public void CallSlash()
    {
        // Switching to PreparaAtk starts the countdown in PhaseOneUpdate, which begins from the
        // value of 1 kept up while waiting.
        mState = State.PreparaAtk;
       
       
        mAnim.SetTrigger("IsFlashSlash");
        
    }

    void PhaseOneUpdate()
    {
        switch (mState)
        {
            default:
            case  State.Default:
                break;
            case State.Wait:
                // While waiting, the countdown is held at one second, so every slash gets a full
                // second of preparation.
                mPreAtkSec = 1;
                break;
            case State.PreparaAtk:
                mPreAtkSec -= Time.deltaTime;
                if (mPreAtkSec <= 0)
                {
                    mState = State.Atk;
                }

                break;
            case State.Atk:
                // The clone stays in Atk until the flash animation has left its state, then
                // disposes of itself. mDeathCnt is cleared before Destroy.
                if (!IsAnime("FlashAtk"))
                {
                    AddVelocity(new Vector3(1,0,0));
                    AtkDefReset();
                    EffectManger.EffectSetInfo effectinfo = new EffectManger.EffectSetInfo();
                    effectinfo.type = EffectManger.EffectType.ExplotionSmokeGreen;
                    effectinfo.trans = transform;
                    EffectManger.Ins.Create(effectinfo);
                    mDeathCnt = 0;
                    Destroy(gameObject);
                }
                break;
            case State.Damage:
                SetDirectionalInput(Vector2.zero);
                mDamageSec -= Time.deltaTime;
                if (mDamageSec <= 0)
                {
                    // When the seven-second stagger ends, collision comes back and the clone goes
                    // straight into a new one-second preparation, so each stagger ends in a slash.
                    mDamageSec = 2;
                    mAnim.SetBool("IsDamage", false);
                    mAnim.SetBool("IsDamageWait", false);
                    SetDamageCollition(true);
                    mPreAtkSec = 1;
                    PreAtkEffect();
                    mIsDamageCounter = false;
                    mState = State.PreparaAtk;
                    mAtkState = AtkState.None;
                }
                break;
            case State.Death:
                break;
        }
    }

    public void FlashSlashDamageInstance(float posX,float scale)
    {
        // The knockback is opposite to the way the sprite faces: a localScale.x of 1 adds velocity
        // −2 on x.
        AddVelocity(new Vector3(-transform.localScale.x * 2, 0, 0));
        GameObject obj = Util.Instans(mFlashSlashPref, new Vector2(posX,mShotTrans.position.y));
        obj.transform.localScale = new Vector3(scale, 1, 1);
        // The hit object stays for only 0.02 seconds, long enough for its collider to register one
        // overlap.
        Destroy(obj,0.02f);
    }

    public void AtkSound()
    {
        SoundManager.Ins.SE_Play(SoundManager.SE_Type.BOS);
    }

    public void AtkSoundCircleBeam()
    {
        SoundManager.Ins.SE_Play(SoundManager.SE_Type.CircleBeam);
    }

}
