/*
 * Base component for 2D enemies that ties movement, damage, death and drops together. Init caches
 * child objects and derives jump physics, then SetUp applies per-type attack, mass and gravity
 * values and configures the attack colliders. Each FixedUpdate drives the damage-flash shader,
 * runs the subclass AIUpdate, then integrates velocity and moves through Controller2D. A hit
 * enters through Damage, which updates life and the HP UI and hands off to DamageFunc. A lethal
 * hit continues through DamageFuncDeath, the HitStop coroutine and Death, which spawns drops and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;

[RequireComponent (typeof (Controller2D))]
public class EnemyControll : MonoBehaviour
{
    protected GUIStyle m_guiStyle;
    protected GUIStyleState m_styleState;
    protected const float initDamageSec = 1.0f;
    //============================
    //パラメータ系
    //============================
    //動きに関する変数
    protected bool mIsSuperArmor = false;

    protected float gravity;
    protected float maxJumpVelocity;

    protected Vector3 velocity;

    protected float velocityXSmoothing;
    protected float velocityYSmoothing;

    protected Controller2D controller;
    protected Vector2 directionalInput;

    [Tooltip("突進時間")]
    public float ATK_TIME = 0.0f;
    protected float mAtkTime;
    
    [System.NonSerialized]
    public bool IsHitDoor;
    
    public bool mIsShield;

    /// <summary>
    /// Frames of white damage flash left; Init sets -1 so nothing flashes until Damage sets it to
    /// 2.
    /// </summary>
    protected float mFlashCnt;

    protected float mMass;
    protected int mAtk;
    

    [System.NonSerialized]
    public EnemyManager.EType mType;

    protected GameObject mDamegePosObj;
    protected GameObject mPreAtkEffPos;
    protected GameObject mRender;
    protected _2dxFX_Outline mOutLine;
    protected float mOutLineSize;
    protected Color mOutLineColor;
    protected EnemySearch mAtkRange;
    protected EnemySearch mPlayerSearch;
    protected enemyAtkCol mAtkCol;
    protected enemyAtkCol mBodyCol;
    protected bool mIsBarrier = false;

    protected float mJumpCnt = 0.0f;
    protected float mPreAtkSec;
    /// <summary>
    /// Number of the last attack that landed, used by Damage to reject repeated hits from the same
    /// swing; Pause resets it to 0.
    /// </summary>
    protected int mAtkNo;
    protected float mHitStopSec;
    protected int mDir;
    public float mMoveSpeed = 1.0f;
    protected float mDuration = 3.0f;
    /// <summary>
    /// Subclasses can draw non-repeating AI choices from this; Init must be called on it before
    /// Get.
    /// </summary>
    protected UniqueRandomGenerator mAINoGetter = new UniqueRandomGenerator();
    protected GameObject mUnitObj;
    private GameObject mSoulPref;
    private Renderer mTargetRenderer;
    protected GameObject mTargetEnemy;
    protected bool mIsDamageCounter = false;
    public enum State
    {
        Default,
        Find,
        Search,
        PreparaAtk,
        Atk,
        Jump,
        Death,
        Damage,
        Back,
        WarpDecoySlash,
        Wait,
    }
    public State mState;
    protected Animator mAnim;
    protected float mStoreAnimeSpeed;
    protected Material mMaterial;
    protected Color mColor;
    protected Player.AtkType mDamageType;

    private enemyHPBlockManager mHpManager;
    private HpBarManager mHpBarManager;

    protected Transform mShotTrans;
    
    protected SpriteRenderer mSpRender;

    /// <summary>
    /// Gravity as it stood at the end of SetUp, kept apart from gravity so per-type code can change
    /// gravity and later restore it.
    /// </summary>
    protected float mInitGravity;

    protected float mDeathCnt;

    [System.NonSerialized]
    public float mWeaponTime = 1.0f;
    public int mSetLife = 1;

    /// <summary>
    /// Set at the end of Init so later Init calls return at once and keep the cached references and
    /// recorded start position.
    /// </summary>
    protected bool mIsInit = false;

    [System.NonSerialized]
    public Vector3 mInitPos = Vector3.zero;

    [System.NonSerialized]
    public Vector3 mInitLocalScale = Vector3.zero;
	public bool DebugTextHide = true;

    protected BoxCollider2D mCollider;

    protected float mAtkWaitTime = 1.0f; //攻撃待機状態の時間
    public float AtkWaitStateSecond = 1.0f;
    public float PreAtkSec = 0.5f; // 攻撃準備時間
    protected float mSearchCnt = 1.0f;
    protected float mSearchWaitCnt = 4.0f;
    
    //地面から出てくる処理
    protected bool mStopCalcuVel = false;
    /// <summary>
    /// When set, FixedUpdate never calls controller.Move, so the body stays where it is whatever
    /// velocity holds.
    /// </summary>
    protected bool mIsMoveStop = false;

    protected bool mIsDeathStart  = false;

    protected float maxJumpHeight = 0.5f;
    protected float timeToJumpApex = 0.3f;
    
    protected float mAirFriction = 0.5f;
    protected float mGroundFriction = 0.1f;
    
    /// <summary>
    /// Reset to initDamageSec by SetUp and by Damage; super-armor enemies keep their current value
    /// while mIsDamageCounter is set.
    /// </summary>
    protected float mDamageSec = 2.0f;

    [Tooltip("弾速度")]
    public float mBulletSpeed = 1.0f;
    private Vector2 mAddThrowVec = new Vector2(1.0f, 1.0f);
        

    protected int mLife = 1;

    public GameObject GetDamageObj()
    {
        return mDamegePosObj;
    }

    protected void ResetAtkWaitTime()
    {
        mAtkWaitTime = AtkWaitStateSecond;
    }

    protected void ResetPreAtkTime()
    {
        mPreAtkSec = PreAtkSec;
    }

    public State GetState()
    {
        return mState;
    }

    public bool IsCountor()
    {
        return mDamageType == Player.AtkType.Countor;
    }

    public bool IsAnime(string name)
    {
        return mAnim.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    public void AnimeAddAtkNo()
    {
        mAtkCol.AddAtkNo();
    }

    /// <summary>
    /// Keeps the current animator speed so Resume can restore it exactly rather than forcing 1.
    /// </summary>
    public void Pause()
    {
        mStoreAnimeSpeed = mAnim.speed;
        mAnim.speed = 0;
        // Clearing the last attack number lets an attack with the previous number land again after
        // a pause.
        mAtkNo = 0;
    }

    public void Resume()
    {
        mAnim.speed = mStoreAnimeSpeed;
    }

    /// <summary>
    /// Must run before the enemy is used: FixedUpdate returns early until mMaterial is cached here,
    /// and damagePos and effectPos must exist as children or the Find calls below throw.
    /// </summary>
    protected void Init()
    {
        if (mIsInit)
        {
            return;
        }
        controller = GetComponent<Controller2D>();

        // Jump physics from height and time to apex; with the defaults 0.5 and 0.3 this gives
        // gravity -1.0/0.09 ≈ -11.11 and maxJumpVelocity ≈ 3.33.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        mAnim = GetComponent<Animator>();
        // With no Animator on the root, the visuals live on a child named "render", which is also
        // where the sprite and outline are taken from.
        if (mAnim == null)
        {
            mRender = transform.Find("render").gameObject;
            mAnim = mRender.GetComponent<Animator>();
			mSpRender = mRender.GetComponent<SpriteRenderer>();
			mOutLine = mRender.GetComponent<_2dxFX_Outline>();
			mOutLineSize = mOutLine._OutLineSpread;
			// The authored outline width is stored and then zeroed, so the outline stays hidden
			// until OutLineDraw or SetBarrierOutLine puts the stored width back.
			mOutLine._OutLineSpread = 0.0f;
        }
        else
        {
            if (mOutLine == null)
            {
                mOutLine = GetComponent<_2dxFX_Outline>();
                if (mOutLine != null)
                {
                    mOutLineSize = mOutLine._OutLineSpread;
                    mOutLineColor = mOutLine._ColorX;
                    mOutLine._OutLineSpread = 0.0f;
                }
            }
        }
        // Shows the barrier outline at once for enemies whose mIsBarrier was set before Init; this
        // needs mOutLine to have been found above.
        if (mIsBarrier)
        {
            SetBarrierOutLine(true);
        }
        if (mSpRender == null)
        {
            mSpRender = GetComponent<SpriteRenderer>();
        }
        mCollider = GetComponent<BoxCollider2D>();
        if (mSpRender != null)
        {
            mMaterial = mSpRender.material;
            mColor = mSpRender.color;
        }
        Transform hpPos = transform.Find("hpPos");
        if (hpPos != null)
        {
            mHpManager = hpPos.GetComponent<enemyHPBlockManager>();
        }
        Transform hpBarParent = transform.Find("HpBarParent");
        if (hpBarParent != null)
        {
            mHpBarManager = hpBarParent.GetComponent<HpBarManager>();
        }
        Transform atkRange = transform.Find("atkRange");
        if (atkRange != null)
        {
            mAtkRange = atkRange.GetComponent<EnemySearch>();
        }
        Transform searchCol = transform.Find("searchCol");
        if (searchCol != null)
        {
            mPlayerSearch = searchCol.GetComponent<EnemySearch>();
        }else{
            Debug.Log("Not Found:" + gameObject);
        }
        mDamegePosObj = transform.Find("damagePos").gameObject;
        mPreAtkEffPos = transform.Find("effectPos").gameObject;

        ResetAtkWaitTime();

        mFlashCnt = -1;

        mDir = -1;

        // Only gravity is scaled down (-11.11 to about -4.44 with the defaults); maxJumpVelocity
        // was computed before this and stays about 3.33.
        gravity *= 0.4f;
        mInitPos = transform.position;
        mInitLocalScale = transform.localScale;
        mIsInit = true;
    }

    /// <summary>
    /// Applies per-type stats after Init. Per-type gravity assignments here overwrite the value
    /// Init derived, while types that assign none (BOSS1, GateKeeper) keep whatever gravity already
    /// holds when this runs.
    /// </summary>
    public void SetUp(EnemyManager.EType type)
    {
        mType = type;

        float atkRate = 1;
        // Enemies without an "atkCol" child carry their attack collider as the first child of
        // "render".
        if (transform.Find("atkCol") == null)
        {
            mAtkCol = transform.Find("render").GetChild(0).GetComponent<enemyAtkCol>();
        }
        else
        {
            mAtkCol = transform.Find("atkCol").GetComponent<enemyAtkCol>();
        }
        Transform bodyColl = transform.Find("bodyColl");
        if (bodyColl != null)
        {
            mBodyCol = bodyColl.GetComponent<enemyAtkCol>();
        }

        // Copied before the switch, so any PreAtkSec set by a case below only takes effect at the
        // next ResetPreAtkTime.
        mPreAtkSec = PreAtkSec;

        mDamageSec = initDamageSec;

        mTargetRenderer = GetComponent<Renderer>();
        mShotTrans = transform.Find("shotPos");
        mLife = mSetLife;

        switch (mType)
        {
            case EnemyManager.EType.EYE:
                mAtk = (int)(5 * atkRate);
                mMass = 0;
                timeToJumpApex = 0.3f;
                mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                mAirFriction = 0.5f;
                PreAtkSec = 0.5f;
                gravity = -7.0f;
                mAddThrowVec = new Vector2(2.0f, 1.5f);
                break;
            case EnemyManager.EType.FIREBALL:
                mAtk = 5;
                mMass = 1;
                gravity = 0;
                mAtkCol.SetAtkInfo(enemyAtkCol.damageType.stay, Player.DamageType.nromal);
                break;

            case EnemyManager.EType.BOSS1:
                mAtk = (int)(15 * atkRate);
                mMass = 1.0f * atkRate;
                
            break;
            case EnemyManager.EType.GateKeeper:
                mIsSuperArmor = true;
                mAtk = (int)(15 * atkRate);
                mMass = 1.0f * atkRate;
                mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                
                maxJumpHeight = 0.2f;
                timeToJumpApex = 0.2f;
            break;

            case EnemyManager.EType.Fly:
                mAtk = 5;
                mMass = 1;
                gravity = 0;
                mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                
                PreAtkSec = 1.0f;
                mIsSuperArmor = true;
                mIsMoveStop = true;
                mStopCalcuVel = true;
            break;
            case EnemyManager.EType.DOG:
                mAtk = (int) (15 * atkRate);
                mMass = 0;
                mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                maxJumpHeight = 0.1f;
                timeToJumpApex = 0.2f;
                mGroundFriction = 0.2f;
                // DOG recomputes jump physics from its own values without the 0.4 scale:
                // -(0.2)/0.04 = -5 gravity and a maxJumpVelocity of 1.0.
                gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
                maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
                mAddThrowVec = new Vector2(1.5f, 1.5f);
            break;

            case EnemyManager.EType.Umbrella:
                mAtk = (int)(5 * atkRate);
                mMass = 0;
                timeToJumpApex = 0.3f;
                mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                mAirFriction = 0.5f;
                gravity = -7.0f;
                mAddThrowVec = new Vector2(2.0f, 1.5f);
                PreAtkSec = 1.0f;
                mIsSuperArmor = true;
            break;

            case EnemyManager.EType.Wheel:
                mAtk = (int)(5 * atkRate);
                mMass = 0;
                timeToJumpApex = 0.3f;
                mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                mAirFriction = 0.5f;
                PreAtkSec = 0.5f;
                gravity = -7.0f;
                break;
        }
        mInitGravity = gravity;

        // Passed to the colliders so hits they register can be routed back to this enemy.
        EnemyControll tmpControll = GetComponent<EnemyControll>();
        mAtkCol.SetUp(mAtk, tmpControll, type);
        if (mBodyCol)
        {
            // The body collider always uses the damageFloar damage type, whatever the case above
            // chose for the attack collider.
            mBodyCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.damageFloar);
            mBodyCol.SetUp(mAtk, tmpControll, type);
        }
    }

    /// <summary>
    /// 体の当たり判定ON/OFF
    /// </summary>
    /// <param name="f"></param>
    public void SetDamageCollition(bool f)
    {
        if (!mBodyCol) return;
        if (f)
        {
            mBodyCol.EnableCollider(true);
        }
        else
        {
            mBodyCol.EnableCollider(false);
        }
    }

    /// <summary>
    /// Runs the per-step order: flash shader, AI decision, velocity integration, then the move. AI
    /// changes to directionalInput are therefore applied in the same step.
    /// </summary>
    void FixedUpdate()
    {
        // Enemies without a SpriteRenderer never get a material in Init, so the whole update is
        // skipped for them.
        if(mMaterial == null){
            Debug.Log(gameObject.name);
            return;
        }
        if (GameManager.Ins != null)
        {
            if (GameManager.Ins.mIsPause)
            {
                return;
            }
        }
        // Flashes white while the counter is at or above zero; after Damage sets it to 2 that
        // lasts three fixed steps (2, 1, 0).
        if (mFlashCnt >= 0)
        {
            mMaterial.SetFloat("_DamageFlag", 1.0f);
            mMaterial.SetVector("eneColor", new Vector4(1.0f, 1.0f, 1.0f, 1.0f));
            mFlashCnt--;
        }
        else
        {
            // Outside the flash, the shader colour follows the sprite's current colour each step,
            // so tints made elsewhere show through.
            mColor = mSpRender.color;
            mMaterial.SetFloat("_DamageFlag", 0.0f);
            mMaterial.SetFloat("_DesFlag", 1.0f);
            mMaterial.SetVector("eneColor", new Vector4(mColor.r, mColor.g, mColor.b, mColor.a));
        }

        AIUpdate();

        //移動ベロシティの計算
        if (!mStopCalcuVel)
        {
            CalculateVelocity();
        }
        //移動
        if (!mIsMoveStop)
        {
            controller.Move(velocity * Time.deltaTime, directionalInput);
        }
        
        // Zeroing vertical speed on a floor or ceiling hit stops gravity from building up speed
        // while the enemy rests or bumps its head.
        if (controller.collisions.above || controller.collisions.below)
        {
            velocity.y = 0;
        }
    }

    /// <summary>
    /// Only the listed boss types push their life to the status UI; the value sent is mLife.
    /// </summary>
    private void SetBossHP(int Life)
    {
        if (mType == EnemyManager.EType.BOSS1 || mType == EnemyManager.EType.GateKeeper || mType == EnemyManager.EType.st2Boss || mType == EnemyManager.EType.St2SuperArmor)
        {
            if (StatusUIManager.Ins != null)
            {
                StatusUIManager.Ins.SetBossHP(mLife);
            }
        }
    }

    protected virtual void OnJump()
    {
    }

    /// <summary>
    /// While the player is dead, every frame forces the Wait state.
    /// </summary>
    void Update()
    {
        if (GameManager.Ins.mIsPause)
        {
            return;
        }
        if (GameManager.Ins.mPlayer.IsDeath())
        {
            mState = State.Wait;
        }
    }

    protected virtual void AIUpdate()
    {
    }
    public void SetDirectionalInput(Vector2 input)
    {
        directionalInput = input;
    }

    /// <summary>
    /// Returns 1 when the player is to the right and -1 otherwise; for example, enemy x 3 and
    /// player x 5 give a difference of -2, so 1. Equal x counts as left.
    /// </summary>
    public float GetPlayerDir()
    {
        Vector2 direction = transform.position - GameManager.Ins.mPlayerObj.transform.position;
        direction.y = 1;
        if (direction.x >= 0)
        {
            direction.x = -1.0f;
        }
        else
        {
            direction.x = 1.0f;
        }

        return direction.x;
    }

    /// <summary>
    /// Same sign rule as GetPlayerDir, returned with y fixed at 1.
    /// </summary>
    protected Vector2 GetPlayerDirVec2()
    {
        Vector2 direction = transform.position - GameManager.Ins.mPlayerObj.transform.position;
        direction.y = 1;
        if (direction.x >= 0)
        {
            direction.x = -1.0f;
        }
        else
        {
            direction.x = 1.0f;
        }

        return direction;
    }

	/// <summary>
	/// Horizontal speed eases toward input × mMoveSpeed with mGroundFriction as the SmoothDamp
	/// time, in the air as well. Vertical speed gains gravity every step and is only cleared by the
	/// collision check in FixedUpdate.
	/// </summary>
	protected void CalculateVelocity() {

        float targetVelocityX = directionalInput.x * mMoveSpeed;

        float smoothTime = mGroundFriction;
        velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing, smoothTime);
        velocity.y += gravity * Time.deltaTime;
    }

    public void SetVelocity(Vector3 vel)
    {
        velocity = vel;
    }

    /// <summary>
    /// Turns to face the player first and then sets horizontal speed toward them, e.g. x 2 with the
    /// player on the left gives -2. If GameManager.Ins is null the direction is 0, so speed becomes
    /// 0.
    /// </summary>
    public void AnimeAddVelocity(float x)
    {
        velocity.x = PlayerSetDirGetDir() * x;
    }

    /// <summary>
    /// Replaces velocity instead of adding to it; mass only lowers the vertical part, e.g. (2, 3)
    /// with mass 1 becomes (2, 2).
    /// </summary>
    public void AddVelocity(Vector3 value)
    {
        value.y -= mMass;
        velocity = value;
    }

    void modeDefault()
    {
        mState = State.Death;
        gameObject.layer = LayerMask.NameToLayer("Enemy");
        Debug.Log("modeDefault");
    }

    void layerDefault()
    {
        mState = State.Wait;
        gameObject.layer = LayerMask.NameToLayer("Enemy");
        Debug.Log("layerDefault");
    }

    protected virtual void ShootChildFunc()
    {
    }

    public virtual void GrabAtk(bool IsStart)
    {
    }

    protected virtual void AIOnTrigerHitFunc()
    {
    }
    /// <summary>
    /// Order matters. The barrier is checked first, then repeated hits are filtered, then a dead
    /// enemy is ignored, then life and UI are updated. IsHit is true only if life was above zero
    /// before this hit; IsDeath is true whenever life ends at or below zero.
    /// </summary>
    public void Damage(out bool IsHit, out bool IsDeath, float damegeVal, Player.AtkType atkType, int atkNo, float hitStopSec, Vector2 atkVec)
    {
        IsHit = false;
        IsDeath = false;

        bool isBreakFlag = false;

        // A barrier lets only Break attacks through. Those break the armour and still go through
        // the hit path, but with isBreakFlag set, so no life or HP UI is taken.
        if (mIsBarrier)
        {
            if (atkType == Player.AtkType.Break)
            {
                isBreakFlag = true;
                BreakArmor();
            }else{
                //ダメージを受けない
                return;
            }
        }

        //ダメージの重複防止
        if (atkType != Player.AtkType.Bullet)
        {
            if (mAtkNo == atkNo)
            {
                return;
            }
        }
        mAtkNo = atkNo;
        if (mState == State.Death)
        {
            return;
        }

        mDamageType = atkType;
        mHitStopSec = hitStopSec;

        // While a super-armor enemy's damage counter is active, the hit does not reset mDamageSec.
        if (mIsSuperArmor)
        {
            if (!mIsDamageCounter)
            {
                mDamageSec = initDamageSec;
            }
        }
        else
        {
            mDamageSec = initDamageSec;
        }

        if (mLife > 0)
        {
            // Super-armor enemies keep their body collider and get no shake or knockback.
            if (!mIsSuperArmor)
            {
                SetDamageCollition(false);
                Hit(atkVec);
            }
            if (!isBreakFlag)
            {
                // The damage is cut to an int, so 2.7 removes 2 life, while the HP bar below
                // receives the full float.
                mLife -= (int)damegeVal;
            }
            SetBossHP(mLife);
            IsHit = true;
        }
        if (mHpManager != null && !isBreakFlag)
        {
            mHpManager.Damage((int) damegeVal);
        }
        if (mHpBarManager != null && !isBreakFlag)
        {
            mHpBarManager.Damage(damegeVal);
        }

        mFlashCnt = 2.0f;

        // Always true here, since a dead enemy returned earlier; DamageFunc is the hook subclasses
        // override.
        if (mState != State.Death)
        {
            DamageFunc(atkVec, damegeVal);
        }
        if (mLife <= 0)
        {
            IsDeath = true;
        }
    }

    /// <summary>
    /// A lethal hit goes to the death sequence. Otherwise non-super-armor enemies enter the Damage
    /// state, unless they are attacking, already damaged or have no Animator.
    /// </summary>
    protected virtual void DamageFunc(Vector2 atkVec, float damegeVal)
    {
        SoundManager.Ins.SE_Damage();
        if (mLife <= 0)
        {
            DamageFuncDeath(atkVec);
        }
        else
        {
            if (!mIsSuperArmor)
            {
                if (mState != State.Atk && mAnim != null && mState != State.Damage)
                {
                    mAnim.SetBool("IsDamage", true);
                    mState = State.Damage;
                }
            }
        }
    }

    protected virtual void DamageFuncDeath(Vector2 atkVec)
    {
        //先行してcolliderをoffする
        if (mBodyCol)
        {
            mBodyCol.EnableCollider(false);
        }

        SoundManager.Ins.EnemyDeathSE();
        mState = State.Death;
        if (mSpRender != null)
        {
            // Moving the sprite to the "enemyDes" sorting layer changes its draw order during the
            // death effect.
            mSpRender.sortingLayerName = "enemyDes";
        }
        if (!mIsSuperArmor)
        {
            SetDirectionalInput(Vector2.zero);
        }
        EffectManger.EffectSetInfo setInfo = new EffectManger.EffectSetInfo();
        setInfo.type = EffectManger.EffectType.Slash03;
        setInfo.hitStopSec = 0.2f;
        setInfo.trans = gameObject.transform;
        setInfo.isAutoDestroy = true;

        EffectManger.Ins.Create(setInfo);

        // Death itself is deferred: corHitStop calls it once the freeze ends.
        HitStop(0.3f);
    }

    void Hit(Vector2 atkVec)
    {
		if(!mIsMoveStop || !mStopCalcuVel || !mIsSuperArmor){
			DamageShake(atkVec);
		}
    }

    /// <summary>
    /// Knockback is applied only once the 0.15 s shake tween completes. The render child is shaken
    /// when present so the root transform keeps its position.
    /// </summary>
    void DamageShake(Vector2 atkVec)
    {
        if (mRender)
        {
            mRender.transform.DOShakePosition(0.15f, new Vector3(0.1f, 0, 0), 30, 90).OnComplete(()=> { AddVelocity(atkVec);});
        }
        else
        {
            transform.DOShakePosition(0.15f, new Vector3(0.1f, 0, 0), 30, 90).OnComplete(()=> { AddVelocity(atkVec);});
        }
    }

    protected void HitStop(float time)
    {
        // Started by name, so the coroutine method must keep the name corHitStop.
        StartCoroutine("corHitStop", time);
    }

    /// <summary>
    /// Freezes the animator for the given time, then sets speed to 1 rather than any stored speed,
    /// shakes the camera, and destroys the enemy unless it is a GateKeeper.
    /// </summary>
    private IEnumerator corHitStop(float time)
    {
        mAnim.speed = 0;
        yield return  new WaitForSeconds(time);
        mAnim.speed = 1.0f;
        ProCamera2DShake.Instance.Shake(1);
        if (mType != EnemyManager.EType.GateKeeper)
        {
            Death();
        }
    }


    /// <summary>
    /// Random.Range(0, 4) on ints yields 0 to 3, so a heal item drops one time in four. GateKeeper
    /// drops nothing here and in PopCoin.
    /// </summary>
    public void Death()
    {
        SoundManager.Ins.SE_Don();
        Vector2 pos = transform.position;
        mDeathCnt = 0;
        if (mType != EnemyManager.EType.GateKeeper)
        {
            int rnd = Random.Range(0, 4);
            if (rnd == 0)
            {
                Util.Instans(GameManager.Ins.mHealItemPref, pos).GetComponent<HealItem>().Setup();
            }
            PopCoin();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Predicts lethality without applying damage, e.g. life 3 and damage 3 gives true.
    /// </summary>
    public bool IsDethDamage(int damage)
    {
        bool IsDeath = false;
        if (mLife - damage <= 0)
        {
            IsDeath = true;
        }

        return IsDeath;
    }

    public void SetHoldAtk()
    {
        mAnim.SetTrigger("IsHoldAtk");
    }

    void PopCoin()
    {
        if (mType != EnemyManager.EType.GateKeeper)
        {
            // The integer Range excludes 11, so 5 to 10 coins spawn, followed by exactly one soul.
            int coinNum = Random.Range(5, 11);
            for (int i = 0; i < coinNum; i++)
            {
                Util.Instans(GameManager.Ins.mCoinPref, transform.position).GetComponent<MoneyObj>().Setup();
            }
            //ソウル出す	
            Util.Instans(GameManager.Ins.mSoulPref, transform.position).GetComponent<SoulItem>().Setup();
        }
        
    }

    /// <summary>
    /// Only the sign of scale.x changes and its size is kept. faceDir of 0 or less makes it
    /// positive and above 0 makes it negative, e.g. 2 becomes -2 for faceDir 1.
    /// </summary>
    protected void SetCharDirect(int faceDir)
    {
        Vector3 setScale = new Vector3(1, 1, 1);
        setScale = transform.localScale;

        if(faceDir <= 0)
        {
            if(setScale.x <= 0)
            {
                setScale.x *= -1.0f;
            }
        }else{
            if(setScale.x >= 0)
            {
                setScale.x *= -1.0f;
            }
        }
        transform.localScale = setScale;

        // The HP bar is given a chance to follow the new scale.
        if (mHpBarManager != null)
        {
            mHpBarManager.SetScale();
        }
    }

    public bool IsDeath()
    {
        if (mState != State.Death)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same sign rule as GetPlayerDir but against any position; the enemy is turned and the sign
    /// returned.
    /// </summary>
    protected float LookAtTarget(Vector3 pos)
    {
        Vector2 direction = transform.position - pos;

        if (direction.x >= 0)
        {
            direction.x = -1.0f;
        }
        else
        {
            direction.x = 1.0f;
        }

        SetCharDirect((int)direction.x);

        return (int) direction.x;
    }

    /// <summary>
    /// Returns 0 without turning when GameManager.Ins is null; otherwise it is TargetDir with that
    /// null check.
    /// </summary>
    protected float PlayerSetDirGetDir()
    {
        Vector2 direction = Vector2.zero;

        if (GameManager.Ins != null)
        {

            direction = transform.position - GameManager.Ins.mPlayerObj.transform.position;

            if (direction.x >= 0)
            {
                direction.x = -1.0f;
            }
            else
            {
                direction.x = 1.0f;
            }

            SetCharDirect((int) direction.x);
        }

        return (int) direction.x;
    }

    protected float TargetDir()
    {
        Vector2 direction = transform.position - GameManager.Ins.mPlayerObj.transform.position;
        if (direction.x >= 0)
        {
            direction.x = -1.0f;
        }
        else
        {
            direction.x = 1.0f;
        }

        SetCharDirect((int) direction.x);

        return (int) direction.x;
    }

    /// <summary>
    /// The warning effect is parented to effectPos, so it follows the enemy while attached.
    /// </summary>
    protected void PreAtkEffect()
    {
        Vector2 pos = mPreAtkEffPos.transform.position;
        Vector3 localScale = transform.localScale;

        EffectManger.EffectSetInfo setInfo = new EffectManger.EffectSetInfo();
        setInfo.type = EffectManger.EffectType.AtkWarning;
        setInfo.trans = mPreAtkEffPos.transform;
        setInfo.isParent = true;
        setInfo.isAutoDestroy = true;

        EffectManger.Ins.Create(setInfo);
    }

    /// <summary>
    /// バリアOnOff
    /// </summary>
    /// <param name="f"></param>
    protected void SetBarrierOutLine(bool f)
    {
        // The flag is set before the outline calls, because OutLineDraw does nothing while
        // mIsBarrier is true. Turning it off first lets the outline be hidden.
        mIsBarrier = f;
        if (mIsBarrier)
        {
            // The barrier draws a magenta outline at the stored width; mOutLine must be present.
            mOutLine._OutLineSpread = mOutLineSize;
            mOutLine._ColorX = new Color(1.0f, 0.0f, 1.0f);
        }
        else
        {
            OutLineDraw(f);
        }
    }

    /// <summary>
    /// 枠線の描画
    /// </summary>
    /// <param name="enable"></param>
    protected void OutLineDraw(bool enable)
    {
        if (mOutLine == null)
        {
            return ;
        }
        // While the barrier is up, requests from damage or attack code cannot replace its magenta
        // outline.
        if (mIsBarrier)
        {
            return ;
        }
        mOutLine.enabled = enable;

        if (enable)
        {
            mOutLine._OutLineSpread = mOutLineSize;
            mOutLine._ColorX = new Color(1.0f, 0.0f, 0.0f, 1.0f);
        }
        else
        {
            mOutLine._OutLineSpread = 0.0f;
        }
    }

    /// <summary>
    /// バリア破壊 
    /// </summary>
    protected void BreakArmor()
    {
        // The barrier outline is cleared before anything else, so later OutLineDraw calls work
        // again.
        SetBarrierOutLine(false);

        EffectManger.EffectSetInfo eff = new EffectManger.EffectSetInfo();
        eff.type = EffectManger.EffectType.BarrierBreak;
        eff.trans = gameObject.transform;
        eff.isAutoDestroy = true;

        EffectManger.Ins.Create(eff);

        // The "arm" child must exist. Its world position is read before it is destroyed so the
        // spawned EnemyAttachArmor can break apart from where the armour was.
        var armor = transform.Find("arm").gameObject;
        Vector3 pos = armor.transform.position;
        Destroy(armor);
        Util.Instans(GameManager.Ins.mEnemyAttachArmor, gameObject.transform.position).GetComponent<EnemyAttachArmor>().Break(pos);
        // Breaking the armour interrupts any attack by forcing the Damage state and clearing the
        // IsAtk animation flag.
        mState = State.Damage;
        mAnim.SetBool("IsAtk", false);
    }

    /// <summary>
    /// Draws each of 0..pattern-1 once in random order, then refills; with pattern 3, three calls
    /// give some order of 0, 1 and 2 and the fourth starts a new round.
    /// </summary>
    public class UniqueRandomGenerator
    {
        private List<int> usedNumbers;
        int max_pattern;
        int pattern_num;

        public UniqueRandomGenerator() { }

        /// <summary>
        /// ランダム数を初期化します
        /// </summary>
        /// <param name="pattern">取得するランダム値の個数（0からpattern-1まで）を設定します</param>
        public void Init(int pattern)
        {
            this.max_pattern = pattern;
            this.pattern_num = pattern;

            this.usedNumbers = new List<int>();
            for (int i = 0; i < pattern; ++i)
            {
                this.usedNumbers.Add(i);
            }
        }

        /// <summary>
        /// 初期化時に指定した範囲でランダムな値を返します。ただし、返した値は二度と返しません。
        /// </summary>
        public int Get()
        {
            if (this.usedNumbers.Count <= 0)
            {
                Init(max_pattern);
            }

            // pattern_num tracks the list's remaining count, so the index always falls inside the
            // list before one entry is removed.
            int index = UnityEngine.Random.Range(0, pattern_num);
            pattern_num--;
            int result = this.usedNumbers[index];
            this.usedNumbers.RemoveAt(index);
            return result;
        }
    }
}
