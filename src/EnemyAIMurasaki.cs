/*
 * Runs a two-phase boss enemy as a per-frame state machine built on EnemyControll. AIUpdate picks
 * the phase update, which moves mState through Wait, Default, Find, PreparaAtk, Atk and Damage,
 * while mAtkState names the attack in progress. An attack is chosen from an mAINoGetter number or
 * a timed shot roll, wound up in CommonPreAtkState through animator parameters, and finished
 * either by a timer checked each frame or by a public callback such as Shot, HomingShot,
 * CallShockWave or AnimeCallFlashAtkEnd. Falling below half life switches to phase tow, which has
 * its own attack table and can counter-warp on hits; zero life destroys every tracked bullet and
 * enters Death. The attacks share mAtkTime, mAtkSubState, gravity and mStopCalcuVel, so most exits
 * go through AirShotReset, AtkDefReset or AnimFlagReset to restore them.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class EnemyAIMurasaki : EnemyControll
{
  /// <summary>
  /// Facing for the Roll attack. CommonPreAtkState turns to this stored value and then refreshes it
  /// from the player direction, so each roll uses the direction captured at the one before.
  /// </summary>
  int atkDir = 1;
  /// <summary>
  /// Every bullet or shock wave spawned by the shot callbacks, kept so the death branch of
  /// DamageFunc can remove them. Bullets already destroyed compare equal to null in Unity, which is
  /// why that loop checks each entry.
  /// </summary>
  List<GameObject> mSpawnedBullets = new List<GameObject>();
  /// <summary>
  /// Where WarpDecoySlash puts the boss: above the player (Up) or offset beside them on the ground
  /// (Back).
  /// </summary>
  enum WarpType
  {
    Up,
    Back,
  }
  /// <summary>
  /// one runs PhaseOneUpdate until life falls below m2ndLife, tow runs PhaseTwoUpdate until life
  /// reaches zero, and three runs no update.
  /// </summary>
  enum Phase
  {
    one,
    tow,
    three,
  };
  Phase mPhase;
  /// <summary>
  /// Set by BattleStart and cleared by Awake and ReStart. The Wait state leaves for Default only
  /// while this is true.
  /// </summary>
  bool mIsStart;
  Vector2 mStartJumpPos;
  public GameObject mGravityAirPos;
  public GameObject mLeftSidePos;
  public GameObject mRightSidePos;
  public GameObject mAirStep;
  public GameObject mBunshinLeftPos;
  public GameObject mBunshinRightPos;
  public GameObject mFlashSlashLeftSidePos;
  public GameObject mFlashSlashRightSidePos;
  /// <summary>
  /// Half the starting life, truncated toward zero, used as the phase-change threshold in AIUpdate.
  /// </summary>
  int m2ndLife;
  int m3ndLife;
  bool mIsDeathSetUp;


  public GameObject mCenterPosObj;
  public GameObject mHumaSyurikenObj;
  public GameObject mBunshin;
  public GameObject mGroundPos;

  public BossKillFade mBossKillFade;
  GhostSprites mGhostSprites;


  /// <summary>
  /// Makes sure the Homing jump target is picked only once per wind-up. CommonPreAtkState clears it
  /// when the homing attack actually starts.
  /// </summary>
  bool mHasChosenTarget;

  public enum JumpAtkState
  {
    wait,
    rockon,
    jump,
    atk,
  }
  public JumpAtkState mJumpAtkState;

  Vector2 mTargetPos;
  Vector2 mStartPos;
  float mJumpTime;
  float move;
  void OnGUI()
  {
  }


  /// <summary>
  /// Counter slashes made so far in the current Homing attack. CommonBulletCounterState compares it
  /// with the per-phase limit, and AnimFlagReset or a stagger clears it.
  /// </summary>
  int mBulletCounterCnt;

  enum AtkState
  { // 敵の攻撃状態
    Melee,
    Counter,
    Roll,
    Shot,
    VarticalRay,
    Homing,
    FlashSlash,
    DownSlash,
    ShockWave,
    Bunshin,
    DarkWave,
    Melee2,
    None,
  }
  AtkState mAtkState = AtkState.None;


  /// <summary>
  /// Two-step sub-phase shared by the Homing counter (step1 waits for a bullet, step2 waits for the
  /// slash) and VarticalRay (step1 glides into place, step2 fires).
  /// </summary>
  enum AtkSubState
  {
    step1,
    step2,
  }
  AtkSubState mAtkSubState;


  /// <summary>
  /// Compared with the integer Random.Range(0, 10), which gives 0 to 9. A value of 3 passes for 0,
  /// 1 and 2, a 3-in-10 chance; 3.5 also passes for 3, a 4-in-10 chance.
  /// </summary>
  [TooltipAttribute("射撃率")]
  [SerializeField, Range(1f, 10f)]
  public float mShotAtkRatio;

  /// <summary>
  /// Counter limit for the Homing attack: entry 0 is read in phase one and entry 1 in phase tow, so
  /// the array needs at least two entries.
  /// </summary>
  [TooltipAttribute("弾カウンター回数。0が第１形態、１が第２形態")]
  public int[] mBulletCounterCount;

  /// <summary>
  /// CommonFindState copies this into mPreAtkSec for every attack, not only the roll. Homing then
  /// overrides it with 1.5 seconds.
  /// </summary>
  [TooltipAttribute("突進前待ち時間")]
  public float PreRollAtkSec = 1.5f;

  [TooltipAttribute("突進速度")]
  public float mRollAtkSpeed = 1f;

  [TooltipAttribute("突進確率")]
  [SerializeField, Range(1f, 10f)]
  public float mRollAtkRatio = 3f;

  /// <summary>
  /// Besides the shot length, this is also how long DownSlash waits after landing.
  /// </summary>
  [TooltipAttribute("射撃アニメーション時間")]
  public float SHOT_TIME = 1f;

  /// <summary>
  /// Height above the player's center that DecoyWarpUp places the boss at.
  /// </summary>
  public float WarpDecoySlashPosY = 1f;
  /// <summary>
  /// Horizontal offset from the player used by the Back warp.
  /// </summary>
  public float WarpDecoySlashPosX = 0.25f;

  /// <summary>
  /// Grows only while the player is inside the search area and resets only when a shot roll
  /// succeeds. Once it passes one second, a roll is made every frame until one hits.
  /// </summary>
  float mShotRangeJugeTime;
  /// <summary>
  /// Inspector-assigned reference. ReStart sets its trailSize to 0, while the phase change sets
  /// trailSize on the component fetched into mGhostSprites.
  /// </summary>
  public GhostSprites mGhostSprite;

  /// <summary>
  /// The three prefabs below are loaded from Resources in Start, so they are null before Start has
  /// run.
  /// </summary>
  GameObject mFlashSlashPref;
  GameObject mGravityRay;
  GameObject mDecoyWoodPref;

  /// <summary>
  /// The child "atkRange" collider. CommonBulletCounterState widens it, and CommonFindState,
  /// CommonDamageState and BigDamage set it back to mAtkRangeSize.
  /// </summary>
  BoxCollider2D mAtkRangeBoxCol;
  Vector2 mAtkRangeSize;

  /// <summary>
  /// Rises by one on each hit in DamageFunc. A counter fires when it beats Random.Range(0, 10):
  /// after one hit that is a 1-in-10 chance, and after ten hits it always fires. It resets when the
  /// counter fires.
  /// </summary>
  int mCounterRate;

  /// <summary>
  /// SetUp and Init come first so that mLife and gravity hold their configured values before they
  /// are read here.
  /// </summary>
  void Awake()
  {
    SetUp(EnemyManager.EType.GateKeeper);
    Init();
    var life = mLife;
    mInitGravity = gravity;
    // Example: life 25 gives (int)12.5, which is 12, so phase tow begins once mLife drops below
    // 12.
    m2ndLife = (int)(life * 0.5f);

    mIsStart = false;
    OutLineDraw(false);
  }
  // Use this for initialization
  void Start()
  {

    // Start finds the child "atkRange" by name, and that child must exist or the GetComponent call
    // fails. Its size is saved as the original width that every widening is later undone to.
    mFlashSlashPref = Resources.Load("Pref/enemyBullet/FlashSlash") as GameObject;
    mGravityRay = Resources.Load("Pref/enemyBullet/GravityRay") as GameObject;
    mDecoyWoodPref = Resources.Load("Pref/effect/decoyWood") as GameObject;

    if (StatusUIManager.Ins != null)
      StatusUIManager.Ins.SetBossMaxHP(mLife);

    mState = State.Wait;



    PlayerSetDirGetDir();
    mAINoGetter.Init(6);

    // ReStart teleports the boss back to this spawn position.
    mStartPos = transform.position;

    mGhostSprites = GetComponent<GhostSprites>();

    mAtkRangeBoxCol = transform.Find("atkRange").GetComponent<BoxCollider2D>();
    mAtkRangeSize = mAtkRangeBoxCol.size;
  }

  /// <summary>
  /// The clone created by Bunshin. While it is set, Bunshin spawns nothing new, and the wind-up and
  /// flash-slash trigger are forwarded to it.
  /// </summary>
  public EnemyAIMurasakiBunshin mInstanceBunshin;


  /// <summary>
  /// Runs after a hit; BigDamage calls Damage first, so mLife already holds the new value here. In
  /// phase tow, while the boss is in Default, the hit can be turned into a counter-warp that
  /// returns early. Otherwise life at zero or below runs the death sequence, and a hit of 3 or more
  /// staggers the boss.
  /// </summary>
  protected override void DamageFunc(Vector2 atkVec, float damegeVal)
  {


    if (IsDeath()) return;
    mCounterRate++;
    // The counter only happens while the boss is moving (Default) in phase tow with life left. It
    // returns before the damage sound and stagger, so the hit causes no stagger.
    if (mState == State.Default && mCounterRate > UnityEngine.Random.Range(0,10) && (mPhase ==Phase.tow)&&mLife>0)
    {
      Debug.Log(mLife);

      mCounterRate = 0;
      WarpType warpType;
      if (UnityEngine.Random.Range(0, 1) == 0)
      {
        warpType = WarpType.Back;
      }
      else
      {
        warpType = WarpType.Up;
      }
      warpType = WarpType.Up;
      WarpDecoySlash(warpType);
      return;
    }
    SoundManager.Ins.SE_Damage();
    // Death sequence. AirShotReset puts mState back to Default, so the assignment to Death has to
    // stay after it.
    if (mLife <= 0)
    {
      if (mBossKillFade != null)
        mBossKillFade.Play();
      DamageFuncDeath(atkVec);
      AirShotReset();
      mAtkState = AtkState.None;
      mAtkSubState = AtkSubState.step1;
      gravity = mInitGravity;
      mStopCalcuVel = false;
      // Turns off the body collider so the dying boss can no longer be hit or touched.
      mBodyCol.EnableCollider(false);
      AnimFlagReset();
      mAnim.SetBool("IsDamageWait", true);
      SetDirectionalInput(new Vector3(0, 0, 0));
      SetVelocity(new Vector2(0, 0));
      Debug.Log("IsDeath");

      foreach (GameObject bullet in mSpawnedBullets)
      {
        if (bullet != null)
        {
          Destroy(bullet);
        }
      }
      mSpawnedBullets.Clear();

      mState = State.Death;
      Debug.Log("DeathTrue");
    }
    else if (mAnim != null && mState != State.Damage)
    {
      // Hits below 3 change no state. A heavy hit stops every attack flag, cancels any aerial
      // attack and holds the boss in Damage for 4 seconds.
      if (damegeVal >= 3f)
      {
        mDamageSec = 4f;
        // CommonDamageState turns this back on when mDamageSec runs out.
        SetDamageCollition(false);
        mAnim.SetBool("IsDamage", true);
        mAnim.SetBool("IsDamageWait", true);
        mAnim.SetBool("IsRollAtk", false);
        mAnim.SetBool("IsRun", false);
        mAnim.SetBool("IsShot", false);
        mAnim.SetBool("IsHoming", false);
        mAnim.ResetTrigger("IsOneAtk");
        AirShotReset();
        mBulletCounterCnt = 0;
        mState = State.Damage;
        mIsDamageCounter = true;
      }
    }
  }

  /// <summary>
  /// Plays the discovery animation and clears any pending start-wait trigger so it does not fire
  /// afterwards.
  /// </summary>
  public void Find()
  {
    mAnim.SetTrigger("IsFind");
    mAnim.ResetTrigger("IsStartWait");
  }
  public void PlayerLookAt()
  {
    PlayerSetDirGetDir();
  }

  /// <summary>
  /// Recaptures gravity as the value that later resets restore, and sizes the boss HP bar from
  /// mSetLife rather than the current mLife.
  /// </summary>
  public void BattleStart()
  {
    mIsStart = true;
    mInitGravity = gravity;
    if (StatusUIManager.Ins != null)
      StatusUIManager.Ins.SetBossMaxHP(mSetLife);
  }

  /// <summary>
  /// Stage-one boss room (BossAreaManager): the two door positions become the arena's side markers.
  /// </summary>
  public void BattleStart(Vector2 left, Vector2 right)
  {
    mLeftSidePos.transform.position = left;
    mRightSidePos.transform.position = right;
    BattleStart();
  }


  /// <summary>
  /// Forces a heavy hit: a splash effect, the attack range set back to its saved size, then 3
  /// damage through Damage followed by DamageFunc. A value of 3 meets the stagger threshold.
  /// </summary>
  public void BigDamage()
  {
    EffectManger.EffectSetInfo info = new EffectManger.EffectSetInfo();
    info.type = EffectManger.EffectType.Splash;
    info.trans = this.gameObject.transform;
    var scale = transform.localScale;
    scale.x *= -1f;
    info.trans.localScale = scale;

    info.isParent = false;
    info.isAutoDestroy = true;

    EffectManger.Ins.Create(info);

    mAtkRangeBoxCol.size = mAtkRangeSize;
    bool atked; bool deathed;
    Damage(out atked, out deathed, 3f, Player.AtkType.Default, 0, 2f, new Vector2(0, 0));
    DamageFunc(new Vector2(0, 0), 3f);
  }


  /// <summary>
  /// Clears every attack and damage animator flag and the counter count. It leaves mState,
  /// mAtkState and IsAirDown untouched.
  /// </summary>
  void AnimFlagReset()
  {
    mAnim.SetBool("IsDamageWait", false);
    mAnim.SetBool("IsDamage", false);
    mAnim.SetBool("IsRollAtk", false);
    mAnim.SetBool("IsRun", false);
    mAnim.SetBool("IsShot", false);
    mAnim.SetBool("IsHoming", false);
    mAnim.ResetTrigger("IsOneAtk");
    mAnim.SetBool("IsVarticalRay", false);
    mBulletCounterCnt = 0;
  }

  /// <summary>
  /// Public way back to idle movement with no pending attack and all aerial changes undone.
  /// </summary>
  public void SetDefaltState()
  {
    mState = State.Default;
    mAtkState = AtkState.None;
    AirShotReset();

    AnimFlagReset();
  }

  /// <summary>
  /// Puts the boss back into its pre-battle state: full life, phase one, spawn position, start-wait
  /// animation and no outline. mIsStart is false, so it stays in Wait until BattleStart runs again.
  /// </summary>
  public void ReStart()
  {
    mState = State.Wait;
    mPhase = Phase.one;
    mLife = mSetLife;

    if (StatusUIManager.Ins != null)
      StatusUIManager.Ins.SetBossMaxHP(mLife);
    transform.position = mStartPos;
    mIsStart = false;
    mAnim.SetTrigger("IsStartWait");
    AnimFlagReset();
    gravity = mInitGravity;
    mStopCalcuVel = false;
    OutLineDraw(false);
    if(mGhostSprite!=null)
      mGhostSprite.trailSize = 0;

  }
  /// <summary>
  /// The anger effect is parented to the pre-attack marker and not auto-destroyed, so it is removed
  /// here after one second.
  /// </summary>
  void AngerEffect()
  {
    EffectManger.EffectSetInfo info = new EffectManger.EffectSetInfo();
    info.type = EffectManger.EffectType.Anger;
    info.trans = mPreAtkEffPos.transform;
    info.isParent = true;
    info.isAutoDestroy = false;

    var go = EffectManger.Ins.Create(info);

    GameObject.Destroy(go, 1f);
  }
  [TooltipAttribute("一閃：範囲")]
  public float mFlashSlashRange = 1f;  //一閃：範囲
  [TooltipAttribute("一閃：構え時間")]
  public float mFlashSlashWaitTime = 1f;  //一閃：構え時間
  [TooltipAttribute("一閃：斬り終わった後の余韻の時間")]
  public float mFlashSlashEndTime = 1f;    //一閃：斬り終わった後の余韻の時間
  [TooltipAttribute("一閃：当たり判定マスク（触るな！）")]
  public LayerMask mFlashSlashPlayerMask;
  /// <summary>
  /// Layers that the raycast in WallHitCheck treats as walls.
  /// </summary>
  public LayerMask mFlashSlashWallMask;

  enum FlashState
  {
    wait,
    slash,
  }

  /// <summary>
  /// Counter-warp: green smoke, and a decoy log left at the old spot for one second, then a jump to
  /// the player. Up goes through DecoyWarpUp. Back lands beside the player and winds up a Counter
  /// slash.
  /// </summary>
  void WarpDecoySlash(WarpType warp_type)
  {
    Vector3 playerPos = GameManager.Ins.mPlayer.GetCenterPos();
    EffectManger.EffectSetInfo info = new EffectManger.EffectSetInfo();
    info.type = EffectManger.EffectType.ExplotionSmokeGreen;
    info.trans  = transform;
    EffectManger.Ins.Create(info);

    Destroy(Util.Instans(mDecoyWoodPref, transform.position), 1f);
    SetDirectionalInput(new Vector2(0, 0));
    if (warp_type == WarpType.Up)
    {
      DecoyWarpUp(playerPos);
    }
    else if(warp_type == WarpType.Back)
    {
      AnimFlagReset();
      // A positive player direction moves the target +X by WarpDecoySlashPosX, otherwise -X.
      float offset = (GetPlayerDir() > 0) ? WarpDecoySlashPosX : -WarpDecoySlashPosX;
      playerPos.x += offset;

      // Within one unit of either arena marker the Back warp is abandoned for an Up warp from the
      // player's unshifted position. Example: markers at 0 and 10, player at 9.9 with offset +0.25
      // gives 10.15, which is past 9, so the Up warp is used.
      if (mLeftSidePos.transform.position.x + 1f > playerPos.x || mRightSidePos.transform.position.x -1f < playerPos.x)
      {
        playerPos = GameManager.Ins.mPlayer.GetCenterPos();
        DecoyWarpUp(playerPos);
        return;
      }


      // Keeps the boss's own height, raised 0.05, instead of the player's center height.
      playerPos.y = transform.position.y + 0.05f;

      transform.position = playerPos;

      PlayerSetDirGetDir();

      // Clears any bullet detection left from before the warp so it cannot start a Homing counter.
      mAtkRange.mIsBullet = false;
      mState = State.PreparaAtk;
      mAtkState = AtkState.Counter;
      ResetPreAtkTime();
    }
  }
  /// <summary>
  /// Places the boss WarpDecoySlashPosY above the player and starts a DownSlash wind-up. IsAirDown
  /// is set before AnimFlagReset but survives, because that reset does not touch it. The Atk stage
  /// clears it after landing.
  /// </summary>
  void DecoyWarpUp(Vector3 PlayerPos)
  {
    PlayerPos.y += WarpDecoySlashPosY;
    transform.position = PlayerPos;
    mState = State.PreparaAtk;
    mAtkState = AtkState.DownSlash;
    mAtkRange.mIsBullet = false;
    ResetPreAtkTime();
    mAnim.SetBool("IsAirDown", true);
    AnimFlagReset();
  }

  [Header("一閃パラメーター")]
  FlashState mFlashState;

  /// <summary>
  /// Spawns a slash hitbox halfway between rayOrigin and hitPos and moves the boss to hitPos.x. If
  /// a wall lies within 0.5 along RayDir, the boss is pulled back 0.2 from the wall object's own x.
  /// Example: wall object at x 5 with RayDir (1,0) gives x 4.8.
  /// </summary>
  void WallHitCheck(Vector2 rayOrigin, Vector2 hitPos, Vector2 RayDir)
  {
    float pos = (rayOrigin.x + hitPos.x) * 0.5f;
    FlashSlashDamageInstance(pos, 6f);

    var pos2 = new Vector2(hitPos.x, transform.position.y);
    transform.position = pos2;

  var hit = Physics2D.Raycast(pos2,RayDir, 0.5f, mFlashSlashWallMask.value);
  if (hit)
  {
    transform.position =new Vector2(hit.transform.position.x - RayDir.x*0.2f, transform.position.y);
  }
  }
  /// <summary>
  /// Teleports the boss to whichever flash-slash marker is on the player's side and leaves a hitbox
  /// along the path. The midpoint is taken before the transform moves. Example: boss at x 2 and
  /// left marker at -4 give a hitbox at -1.
  /// </summary>
  public void FlashSlash()
  {
    var leftPos = transform.position;
    leftPos.x = mFlashSlashLeftSidePos.transform.position.x;

    var rightPos = transform.position;
    rightPos.x = mFlashSlashRightSidePos.transform.position.x;

    var aftPos = ((GameManager.Ins.mPlayer.transform.position.x) < transform.position.x) ? leftPos : rightPos;
    SoundManager.Ins.SePlayOneShot(57);

    // Facing has to be set first, because FlashSlashDamageInstance pushes the boss using the sign
    // of localScale.x.
    SetCharDirect((int)GetPlayerDir());

    //瞬間移動した距離の中点
    var pos = (Vector2)((transform.position + aftPos) * 0.5f);

    // A scale of 6 stretches the hitbox's x scale to cover the distance travelled.
    FlashSlashDamageInstance(pos.x, 6f);

    transform.position = aftPos;
  }


  /// <summary>
  /// Runs every frame. While the player is dead the boss is frozen and put back in phase one each
  /// frame. Otherwise the phase update runs first and the phase-change check follows in the same
  /// frame.
  /// </summary>
  protected override void AIUpdate()
  {
    if (GameManager.Ins.mPlayer.IsDeath())
    {
      mPhase = Phase.one;
      gravity = mInitGravity;
      mStopCalcuVel = false;
      SetDirectionalInput(new Vector2(0, 0));
      mAnim.SetTrigger("IsStartWait");
      mBodyCol.EnableCollider(false);

    }
    if (GameManager.Ins.mPlayer.IsDeath()) return;
    if (IsDeath()) return;

    var rayOrigin = mShotTrans.position;

    if (!DebugTextHide)
      Debug.DrawRay(
        rayOrigin,
        new Vector2(GetPlayerDir() * mFlashSlashRange, 0),
        Color.yellow
      );

    switch (mPhase)
    {
      case Phase.one:
        PhaseOneUpdate();
        {
          // Strictly below m2ndLife. The boss goes to Wait, which, with mIsStart still true,
          // returns to Default once the Find animation is not playing, so phase tow continues from
          // idle.
          if (mLife < m2ndLife)
          {
            AngerEffect();
            OutLineDraw(true);
            mGhostSprites.trailSize = 3;
            mState = State.Wait;
            mPhase = Phase.tow;
            AnimFlagReset();
            atkDir = (int)PlayerSetDirGetDir();
            AirShotReset();
          }
        }


        break;
      case Phase.tow:
        PhaseTwoUpdate();
        // Phase three runs nothing per frame; the death sequence in DamageFunc has already set the
        // Death state.
        if (mLife <= 0)
        {
          SetVelocity(new Vector2(0, 0));
          mState = State.Wait;
          AnimFlagReset();
          mPhase = Phase.three;
          OutLineDraw(false);
          AirShotReset();

        }

        break;
      case Phase.three:
        break;
      default:
        break;
    }
  }




  /// <summary>
  /// Clears the shot, homing and ray animator flags and sets mAtkState to None. Callers such as
  /// AtkDefReset and AirShotReset then overwrite it with Melee.
  /// </summary>
  void AtkFlagReset()
  {
    mAnim.SetBool("IsShot", false);
    mAnim.SetBool("IsHoming", false);
    mAnim.SetBool("IsVarticalRay", false);
    mAtkState = AtkState.None;
  }

  /// <summary>
  /// Ends the current attack and sends the boss back to Default.
  /// </summary>
  void AtkDefReset()
  {
    AtkFlagReset();
    mAtkTime = 0;
    mAtkState = AtkState.Melee;
    mState = State.Default;
  }





  /// <summary>
  /// Maps an mAINoGetter number to a phase-one attack. VarticalRay skips Find and goes straight to
  /// the wind-up. Any other value still moves to Find but keeps the previous mAtkState.
  /// </summary>
  void PhaceOneActionDicide()
  {
    mState = State.Find;
    mAnim.SetBool("IsRun", false);


    var no = mAINoGetter.Get();
    if (no == 0)
    {
      mAtkState = AtkState.Melee;
    }
    else if (no == 1)
    {
      mAtkState = AtkState.Shot;
    }
    else if (no == 2)
    {
      mAtkState = AtkState.FlashSlash;
    }
    else if (no == 3)
    {
      mAtkState = AtkState.VarticalRay;
      mAnim.SetBool("IsVarticalRay", true);
      mState = State.PreparaAtk;

    }
    else if (no == 4)
    {
      mAtkState = AtkState.Homing;
    }
  }


  /// <summary>
  /// Phase-tow table: Melee2 replaces Melee, Bunshin replaces FlashSlash, and 5 adds ShockWave.
  /// </summary>
  void PhaceScendActionDicide()
  {
    mState = State.Find;
    mAnim.SetBool("IsRun", false);


    var no = mAINoGetter.Get();
    if (no == 0)
    {
      mAtkState = AtkState.Melee2;
    }
    else if (no == 1)
    {
      mAtkState = AtkState.Shot;
    }
    else if (no == 2)
    {
      mAtkState = AtkState.Bunshin;
      // The clone is spawned, and the boss repositioned, right away at decision time, before Find
      // and the wind-up.
      Bunshin();
    }
    else if (no == 3)
    {
      mAtkState = AtkState.VarticalRay;
      mAnim.SetBool("IsVarticalRay", true);
      mState = State.PreparaAtk;
    }
    else if (no == 4)
    {
      mAtkState = AtkState.Homing;
    }
    else if (no == 5)
    {
      mAtkState = AtkState.ShockWave;
    }
  }

  /// <summary>
  /// Step1 waits until the attack range reports a bullet while the count is below the limit. Each
  /// bullet counts one, clears the flag, plays IsOneAtk and moves to step2. Step2 waits for the
  /// OneAtk animation to end and then goes back to step1. Nothing in this method leaves the Atk
  /// state.
  /// </summary>
  void CommonBulletCounterState(int CounterCount)
  {
    if (mAtkSubState == AtkSubState.step1)
    {
      if (mAtkRange.mIsBullet&& mBulletCounterCnt<(CounterCount))
      {
        mBulletCounterCnt++;
        mAtkRange.mIsBullet = false;

        // Limits of 3 or more widen the range by 0.3 per counter, so three counters add 0.9.
        // CommonFindState restores the width on the next attack.
        if (CounterCount >= 3)
        {
          var size = mAtkRangeBoxCol.size;
          size.x += 0.3f;
          mAtkRangeBoxCol.size = size;

        }
        mAtkSubState = AtkSubState.step2;

        mAnim.SetTrigger("IsOneAtk");
        ResetPreAtkTime();
      }

    }
    else if (mAtkSubState == AtkSubState.step2)
    {
      {

        if (!IsAnime("OneAtk"))
        {
          mAnim.SetBool("IsShot", false);
          mAnim.SetBool("IsHoming", false);
          mAtkSubState = AtkSubState.step1;
        }
      }
    }
  }

  /// <summary>
  /// Returns true after switching to Find with Shot selected, so the caller skips the melee
  /// decision for that frame.
  /// </summary>
  bool CommonShotDicide()
  {
    if (mPlayerSearch.mIsSearch)
    {
      mShotRangeJugeTime += Time.deltaTime;

      if (mShotRangeJugeTime >= 1f)
      {
        if (UnityEngine.Random.Range(0, 10)< mShotAtkRatio)
        {
          mState = State.Find;
          mAnim.SetBool("IsRun", false);
          mShotRangeJugeTime = 0f;
          mAtkState = AtkState.Shot;
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Peak height and duration of the JumpTo arc.
  /// </summary>
  public float jumpHeight = 1f;
  public float duration = 1f;

  /// <summary>
  /// DOTween moves X to the target, while a 0 to 1 float drives Y as a straight lerp plus
  /// sin(t*PI)*jumpHeight. Example: start and end y of 0 and jumpHeight 1 give y 1 at t 0.5.
  /// Gravity and velocity updates are switched off so physics does not fight the tween;
  /// AirShotReset turns them back on.
  /// </summary>
  public void JumpTo(Vector3 endPos)
  {
    Vector3 startPos = transform.position;
    transform.DOMoveX(endPos.x, duration);
    gravity = 0;           // Yの影響をゼロに

    mStopCalcuVel = true;

    SetVelocity(new Vector2(0, 0));
    DOVirtual.Float(0f, 1f, duration, t =>
    {
      float heightOffset = Mathf.Sin(t * Mathf.PI) * jumpHeight;
      float y = Mathf.Lerp(startPos.y, endPos.y, t) + heightOffset;

      Vector3 pos = transform.position;
      pos.y = y;
      transform.position = pos;

    })
    .SetEase(Ease.Linear)
    .OnComplete(() =>
    {
      // Snaps to the exact target and turns on mAirStep, which AirShotReset turns off again.
      transform.position = endPos;
      mAirStep.SetActive(true);
    });
  }
  /// <summary>
  /// Counts down mAtkWaitTime and waits for the "wait" animation before starting the wind-up. It
  /// then shows the pre-attack effect on the boss and on any clone, and restores the attack range
  /// width.
  /// </summary>
  void CommonFindState()
  {
    mAtkWaitTime -= Time.deltaTime;
    if (IsAnime("wait") && (mAtkWaitTime <= 0f))
    {
      mState = State.PreparaAtk;
      ResetAtkWaitTime();

      mPreAtkSec = PreRollAtkSec;

      PreAtkEffect();
      mAtkRangeBoxCol.size = mAtkRangeSize;
      if (mInstanceBunshin != null)
      {
        mInstanceBunshin.CallPreAtkEffect();
      }
    }
  }
  bool isAIReturn;
    Vector2 JumpTargetPos;
  /// <summary>
  /// Wind-up countdown. When it runs out, the animator trigger for mAtkState is set and the boss
  /// enters Atk. Homing first jumps across the arena.
  /// </summary>
  void CommonPreAtkState()
  {
    mPreAtkSec -= Time.deltaTime;

    if (mAtkState == AtkState.Homing && !mHasChosenTarget)
    {
      mHasChosenTarget = true;

      // Picks the farther side marker. Example: boss at x 2 with markers at 0 and 10 gives 2 < 8,
      // so it jumps to the right marker.
      float distLeft = Vector2.Distance(transform.position, mLeftSidePos.transform.position);
      float distRight = Vector2.Distance(transform.position, mRightSidePos.transform.position);

      JumpTargetPos = (distLeft < distRight) ? mRightSidePos.transform.position : mLeftSidePos.transform.position;

      JumpTo(JumpTargetPos);
      mPreAtkSec = 1.5f;
    }

    if (mPreAtkSec <= 0)
    {
      if (mAtkState == AtkState.Roll)
      {
        // Turns to the direction stored from the previous roll, then stores the current player
        // direction for the next one.
        SetCharDirect(atkDir);
        atkDir = (int)PlayerSetDirGetDir();
      }
      else if (mAtkState == AtkState.Shot)
      {
        PlayerLookAt();
        mAnim.SetBool("IsShot", true);
      }
      else if (mAtkState == AtkState.Melee)
      {
        mAnim.SetTrigger("IsAtk");

      }
      else if (mAtkState == AtkState.Counter)
      {
        PlayerLookAt();
        mAnim.SetTrigger("IsOneAtk");
      }
      else if (mAtkState == AtkState.DownSlash)
      {

      }
      else if (mAtkState == AtkState.VarticalRay)
      {
      }
      else if (mAtkState == AtkState.FlashSlash)
      {
        mAnim.SetTrigger("IsFlashSlash");
      }
      else if (mAtkState == AtkState.Homing)
      {
        PlayerLookAt();
        mAnim.SetBool("IsHoming", true);
        mBulletCounterCnt = 0;
        mAtkSubState = AtkSubState.step1;
        // Lets the next Homing wind-up pick a new jump target.
        mHasChosenTarget = false;
      }
      else if (mAtkState == AtkState.Bunshin)
      {
        mAnim.SetTrigger("IsFlashSlash");
        if (mInstanceBunshin != null)
          mInstanceBunshin.CallSlash();
        // After its trigger fires, Bunshin counts as a FlashSlash, so the Atk stage and
        // AnimeCallFlashAtkEnd treat it the same way.
        mAtkState = AtkState.FlashSlash;
      }
      else if (mAtkState == AtkState.ShockWave)
      {
        mAnim.SetTrigger("IsDarkWave");
      }
      else if (mAtkState == AtkState.Melee2)
      {
        mAnim.SetTrigger("IsStrongAtk");
      }

      ResetPreAtkTime();
      mState = State.Atk;
    }
  }

  /// <summary>
  /// Public reset that returns to Default with mAtkState None.
  /// </summary>
  public void AnimCallStateReset()
  {
    mState = State.Default;
    AtkFlagReset();
  }
  /// <summary>
  /// Undoes everything the aerial attacks change (gravity, velocity freeze, ray count, air step)
  /// and returns the boss to Default with the sub-step at step1.
  /// </summary>
  void AirShotReset()
  {
    mStopCalcuVel = false;
    gravity = mInitGravity;
    mVerticalRayCnt = 0;
    AtkFlagReset();
    mAtkTime = 0;
    mAtkState = AtkState.Melee;
    mState = State.Default;
    mAtkSubState = AtkSubState.step1;
    mAirStep.SetActive(false);
  }

  /// <summary>
  /// The Atk-stage FlashSlash branch does nothing, so this call is what ends a flash slash.
  /// </summary>
  public void AnimeCallFlashAtkEnd()
  {
    AtkDefReset();
  }

  /// <summary>
  /// After the stagger ends the boss goes straight into a one-second wind-up with mAtkState None.
  /// None matches no branch there, and the Atk stage's final else then calls AtkDefReset, bringing
  /// it back to Default.
  /// </summary>
  void CommonDamageState()
  {
    SetDirectionalInput(Vector2.zero);
    mDamageSec -= Time.deltaTime;
    if (mDamageSec <= 0f)
    {
      mDamageSec = 2f;
      mAnim.SetBool("IsDamage", false);
      mAnim.SetBool("IsDamageWait", false);
      SetDamageCollition(true);
      mAtkRangeBoxCol.size = mAtkRangeSize;

      mPreAtkSec = 1f;

      mIsDamageCounter = false;
      mState = State.PreparaAtk;
      mAtkState = AtkState.None;
    }
  }
  /// <summary>
  /// Phase-one state machine, called once per frame from AIUpdate.
  /// </summary>
  void PhaseOneUpdate()
  {
    switch (mState)
    {
      case State.Wait:       // 待機中
        if (mIsStart)
        {
          if (!IsAnime("Find"))
          {
            mState = State.Default;
          }
        }
        break;
      case State.Default: // 移動
        // Movement and decisions happen only on the ground; horizontal input is set to zero before
        // deciding.
        if (controller.collisions.below)
        {
          SetDirectionalInput(new Vector2(0, 1));
          {
            if (CommonShotDicide()) break;
            // Inside the attack range it picks an attack; otherwise it runs toward the player.
            if (mAtkRange.mIsSearch)
            {
              PhaceOneActionDicide();
            }
            else
            {
              SetDirectionalInput(new Vector2(PlayerSetDirGetDir(), 1));
              mAnim.SetBool("IsRun", true);
            }
          }
        }
        break;
      case State.Find:

        CommonFindState();

        break;
      case State.PreparaAtk:      // 攻撃準備中
        CommonPreAtkState();
        break;
      case State.Atk:     // 攻撃中
        // Melee, Counter and FlashSlash do nothing per frame here.
        if (mAtkState == AtkState.Melee)
        {

        }
        else if (mAtkState == AtkState.Counter)
        {

        }
        else if (mAtkState == AtkState.Shot)
        {
          mAtkTime += Time.deltaTime;
          // Example: with SHOT_TIME 1 the boss returns to Default one second after entering Atk.
          if (mAtkTime >= SHOT_TIME)
          {
            AtkFlagReset();
            mAtkTime = 0;
            if (mAtkState == AtkState.Shot)
            {
              mAtkState = AtkState.None;
            }
            mState = State.Default;
          }
        }
        else if (mAtkState == AtkState.Homing)
        {
          CommonBulletCounterState(mBulletCounterCount[0]);
        }
        else if (mAtkState == AtkState.VarticalRay)
        {
          if (mAtkSubState == AtkSubState.step1)
          {
            var pos = (Vector2)transform.position;
            // The lerp starts from the current position each frame, and the factor grows by 0.5
            // per second, so the boss closes a larger share of the remaining gap each frame.
            move += Time.deltaTime * 0.5f;
            var centerPos = (Vector2)mGravityAirPos.gameObject.transform.position;
            pos.x = Mathf.Lerp(pos.x, centerPos.x, move);
            pos.y = Mathf.Lerp(pos.y, centerPos.y, move);
            transform.position = pos;

            mAtkTime += Time.deltaTime;
            if (mAtkTime >= 1f)
            {
              mAtkTime = 0f;
              mAtkSubState = AtkSubState.step2;
            }
          }
          else
          {
            // While firing, the boss hovers with gravity off and velocity zeroed every frame.
            gravity = 0;
            SetVelocity(new Vector2(0, 0));
            mStopCalcuVel = true;
            RandomGravityRay();
            // The count must pass 8, so nine rays are fired; with mVerticalRaySpan 1 that takes
            // about nine seconds.
            if (mVerticalRayCnt > 8)
            {
              mStopCalcuVel = false;
              gravity = mInitGravity;
              mVerticalRayCnt = 0;
              AtkFlagReset();
              mAtkTime = 0;
              mAtkState = AtkState.Melee;
              mState = State.Default;
              mAtkSubState = AtkSubState.step1;
            }
          }
        }
        else if (mAtkState == AtkState.DownSlash)
        {
          {
            // Counts only after landing, then waits SHOT_TIME before returning to Default.
            if (controller.collisions.below)
            {
              mAtkTime += Time.deltaTime;
              if (mAtkTime >= SHOT_TIME)
              {
                mAnim.SetBool("IsAirDown", false);
                AtkFlagReset();
                mAtkTime = 0;
                mAtkState = AtkState.None;
                mState = State.Default;
              }
            }
          }
        }
        else if (mAtkState == AtkState.FlashSlash)
        {
        }
        else if (mAtkState == AtkState.ShockWave)
        {
          // The attack ends on the first frame the MurasakiDarkWave state is not playing.
          if (!IsAnime("MurasakiDarkWave"))
          {
            AtkDefReset();
          }
        }
        else if (mAtkState == AtkState.Melee2)
        {
          if (!IsAnime("MurasakiStrongAtk"))
          {
            mState = State.Default;
            AtkFlagReset();
          }
        }
        else
        {
          // Any other attack, including None left by CommonDamageState, ends at once.
          AtkDefReset();
        }
        break;
      case State.Damage:      // 被ダメージ中
        CommonDamageState();
        break;
      case State.Search:      // 索敵中
        break;
      case State.Jump:
        break;
      case State.Death:
        break;
      case State.Back:
        break;
      case State.WarpDecoySlash:
        break;
      default:
        break;
    }
  }
  /// <summary>
  /// Same structure as PhaseOneUpdate, but with the second attack table, counter limit entry 1, the
  /// ray attack ending through AirShotReset, and no per-frame handling for Melee2.
  /// </summary>
  void PhaseTwoUpdate()
  {
    switch (mState)
    {
      case State.Wait:       // 待機中
        if (mIsStart)
        {
          if (!IsAnime("Find"))
          {
            mState = State.Default;
          }
        }
        break;
      case State.Default: // 移動
        if (controller.collisions.below)
        {
          SetDirectionalInput(new Vector2(0, 1));
          {
            if (CommonShotDicide()) break;
            if (mAtkRange.mIsSearch)
            {
              PhaceScendActionDicide();
            }
            else
            {
              SetDirectionalInput(new Vector2(PlayerSetDirGetDir(), 1));
              mAnim.SetBool("IsRun", true);
            }
          }
        }
        break;
      case State.Find:

        CommonFindState();
        break;
      case State.PreparaAtk:      // 攻撃準備中
        CommonPreAtkState();
        break;
      case State.Atk:     // 攻撃中
        if (mAtkState == AtkState.Melee)
        {

        }
        else if (mAtkState == AtkState.Counter)
        {

        }
        else if (mAtkState == AtkState.Shot)
        {
          mAtkTime += Time.deltaTime;
          if (mAtkTime >= SHOT_TIME)
          {
            AtkFlagReset();
            mAtkTime = 0;
            if (mAtkState == AtkState.Shot)
            {
              mAtkState = AtkState.None;
            }
            mState = State.Default;
          }
        }
        else if (mAtkState == AtkState.Homing)
        {
          CommonBulletCounterState(mBulletCounterCount[1]);
        }
        else if (mAtkState == AtkState.VarticalRay)
        {

          if (mAtkSubState == AtkSubState.step1)
          {
            var pos = (Vector2)transform.position;
            move += Time.deltaTime * 0.5f;
            var centerPos = (Vector2)mGravityAirPos.gameObject.transform.position;
            pos.x = Mathf.Lerp(pos.x, centerPos.x, move);
            pos.y = Mathf.Lerp(pos.y, centerPos.y, move);
            transform.position = pos;

            mAtkTime += Time.deltaTime;
            if (mAtkTime >= 1f)
            {
              mAtkTime = 0f;
              mAtkSubState = AtkSubState.step2;
            }
          }
          else
          {
            gravity = 0;
            SetVelocity(new Vector2(0, 0));
            mStopCalcuVel = true;
            RandomGravityRay();
            if (mVerticalRayCnt > 8)
            {
              AirShotReset();
            }
          }
        }
        else if (mAtkState == AtkState.DownSlash)
        {
          {
            if (controller.collisions.below)
            {
              mAtkTime += Time.deltaTime;
              if (mAtkTime >= SHOT_TIME)
              {
                mAnim.SetBool("IsAirDown", false);
                AtkFlagReset();
                mAtkTime = 0;
                mAtkState = AtkState.None;
                mState = State.Default;
              }
            }
          }
        }
        else if (mAtkState == AtkState.FlashSlash)
        {
        }
        else if (mAtkState == AtkState.ShockWave)
        {
          if (!IsAnime("MurasakiDarkWave"))
          {
            AtkDefReset();
          }
        }
        else if (mAtkState == AtkState.Melee2)
        { }
        else
        {
          AtkDefReset();
        }
        break;
      case State.Damage:      // 被ダメージ中
        CommonDamageState();
        break;
      case State.Search:      // 索敵中
        break;
      case State.Jump:
        break;
      case State.Death:
        break;
      case State.Back:
        break;
      case State.WarpDecoySlash:
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Jumps only while grounded.
  /// </summary>
  protected override void OnJump()
  {
    if (controller.collisions.below)
    {
      velocity.y = maxJumpVelocity;
    }
  }

  int mVerticalRayCnt;
  float mVerticalRayTime;
  public float mVerticalRayRenge = 3f;
  /// <summary>
  /// Seconds between gravity rays.
  /// </summary>
  public float mVerticalRaySpan = 1f;


  /// <summary>
  /// Adds frame time and spawns a ray every mVerticalRaySpan seconds. The ray is moved onto the
  /// player's position right away and lives one second.
  /// </summary>
  void RandomGravityRay()
  {
    mVerticalRayTime += Time.deltaTime;
    if (mVerticalRayTime >= mVerticalRaySpan)
    {
      mVerticalRayTime = 0;
      var GravityRay =
         Util.Instans(mGravityRay, base.gameObject.transform.position);

      GravityRay.transform.position = GameManager.Ins.mPlayer.transform.position;

      ++mVerticalRayCnt;
      Destroy(GravityRay, 1f);
    }
  }

  //アニメーションコールバック
  public void GroudShot()
  {
    // Horizontal bullet whose speed sign comes from -localScale.x, so the boss's facing sets its
    // direction.
    GameObject bulletInstance =
       Util.Instans(GameManager.Ins.mHukiyaBullet, mShotTrans.position);

    EnemyBullet bullet = bulletInstance.GetComponent<EnemyBullet>();
    bullet.Setup(1, -base.transform.localScale.x * mBulletSpeed, 2, false);
    bulletInstance.transform.localScale = base.transform.localScale;

    // 生成した球を追跡リストに登録
    mSpawnedBullets.Add(bulletInstance);
  }
  public void StrongShot()
  {
    // Fires the same bullet, set up the same way, as GroudShot.
    GameObject bulletInstance =
       Util.Instans(GameManager.Ins.mHukiyaBullet, mShotTrans.position);

    EnemyBullet bullet = bulletInstance.GetComponent<EnemyBullet>();
    bullet.Setup(1, -base.transform.localScale.x * mBulletSpeed, 2, false);
    bulletInstance.transform.localScale = base.transform.localScale;

    // 生成した球を追跡リストに登録
    mSpawnedBullets.Add(bulletInstance);
  }

  /// <summary>
  /// Pushes the boss against its facing, then spawns a slash at posX, at shot height, with its x
  /// scale set to scale. Its 0.02-second lifetime makes it roughly a single-frame hitbox.
  /// </summary>
  public void FlashSlashDamageInstance(float posX, float scale)
  {
    AddVelocity(new Vector3(-base.transform.localScale.x*2f, 0, 0));

    var createPos = new Vector2(posX, mShotTrans.position.y);
      GameObject FlashSlashInstance =
      Util.Instans(mFlashSlashPref, createPos);

    var localScale = FlashSlashInstance.transform.localScale;
    FlashSlashInstance.transform.localScale = new Vector3(scale,
      localScale.y, 1);
    Destroy(FlashSlashInstance, 0.02f);
  }
  /// <summary>
  /// Fires a homing shuriken and registers it for removal on death.
  /// </summary>
  public void HomingShot()
  {
    GameObject bulletInstance =
       Util.Instans(mHumaSyurikenObj, mShotTrans.position);

    EnemyBullet bullet = bulletInstance.GetComponent<EnemyBullet>();
    bullet.Setup(EnemyBullet.Type.Homing, GameManager.Ins.mPlayer.GetCenterTransform(),
      mCenterPosObj.transform, 1, 10, 1);
    bulletInstance.transform.localScale = base.transform.localScale;
    SoundManager.Ins.SePlayOneShot(54);
    // 生成した球を追跡リストに登録
    mSpawnedBullets.Add(bulletInstance);
  }
  /// <summary>
  /// Aims at the player's center. Example: an offset of (3,4) normalizes to (0.6,0.8) and is then
  /// scaled by twice mBulletSpeed. Phase tow doubles the bullet's scale; phase three changes
  /// neither direction nor scale.
  /// </summary>
  public void Shot()
  {
    GameObject bulletInstance;
    bool homing = false;

    bulletInstance = Util.Instans(GameManager.Ins.mHukiyaBullet, mShotTrans.position);


    Vector2 toPlayer = GameManager.Ins.mPlayer.GetCenterPos() - mShotTrans.position;
    toPlayer.Normalize();

    EnemyBullet bullet = bulletInstance.GetComponent<EnemyBullet>();
    bullet.Setup(1, -base.transform.localScale.x, 2, homing);

    if (mPhase == Phase.one)
    {
      bullet.SetDir(toPlayer * mBulletSpeed*2f);
      bulletInstance.transform.localScale = base.transform.localScale;

    }
    else if (mPhase == Phase.tow)
    {
      bullet.SetDir(toPlayer * mBulletSpeed*2f);
      bulletInstance.transform.localScale = base.transform.localScale * 2f;

    }
    // 生成した球を追跡リストに登録
    mSpawnedBullets.Add(bulletInstance);
  }

  public void AtkSound()
  {
    SoundManager.Ins.SE_Play(SoundManager.SE_Type.BOS);
  }

  public void AtkSoundCircleBeam()
  {
    SoundManager.Ins.SE_Play(SoundManager.SE_Type.CircleBeam);
  }
  /// <summary>
  /// One ground wave from mGroundPos moving along -dir, with its sprite flipped to match.
  /// </summary>
  public void ShockWave(float dir)
  {
    GameObject bulletInstance;
    bool homing = false;
    bulletInstance = Util.Instans(GameManager.Ins.mShockWave, mGroundPos.transform.position);

    EnemyBullet bullet = bulletInstance.GetComponent<EnemyBullet>();
    bullet.OnPlaySE = false;
    bullet.Setup(mAtk, -dir * mBulletSpeed, 10f, homing);
    bulletInstance.transform.localScale = new Vector3(-dir, 1f, 1f);

    // 生成した球を追跡リストに登録
    mSpawnedBullets.Add(bulletInstance);
  }
  /// <summary>
  /// Sends one wave each way.
  /// </summary>
  public void CallShockWave()
  {
    SoundManager.Ins.SE_Play(SoundManager.SE_Type.BirdSummon_1);
    ShockWave(-1f);
    ShockWave(1f);
  }

  /// <summary>
  /// Spawns a clone only if none exists. A random side marker gets the clone, and the boss
  /// teleports to the other one, with green smoke at both.
  /// </summary>
  void Bunshin()
  {

    if (mInstanceBunshin == null)
    {
      var LeftPos = mBunshinLeftPos.transform.position;
      var RightPos = mBunshinRightPos.transform.position;
      bool spawnLeft = UnityEngine.Random.value < 0.5f;

      Vector2 selectedPos = spawnLeft ? LeftPos : RightPos;
      Vector2 otherPos = spawnLeft ? RightPos : LeftPos;

      transform.position = otherPos;

      GameObject bunshinInstance =
        Util.Instans(mBunshin, selectedPos);

      mInstanceBunshin = bunshinInstance.GetComponent<EnemyAIMurasakiBunshin>();

      EffectManger.EffectSetInfo info = new EffectManger.EffectSetInfo();
      info.type = EffectManger.EffectType.ExplotionSmokeGreen; 
      info.trans = mInstanceBunshin.transform;
      EffectManger.Ins.Create(info);
      info.type = EffectManger.EffectType.ExplotionSmokeGreen; info.trans = transform;
      EffectManger.Ins.Create(info);
    }
    else { return; }


  }

  /// <summary>
  /// Slash prefabs selected by the index given to StrongSlash.
  /// </summary>
  public GameObject[] mStrongSlashsPref;

  /// <summary>
  /// Spawns slash prefab no at the shot point with the boss's facing, pushes the boss forward and
  /// removes the slash after one second.
  /// </summary>
  void StrongSlash(int no)
  {
    AnimeAddAtkNo();
    AnimeAddVelocity(1f);
    var slash = Util.Instans(mStrongSlashsPref[no], mShotTrans.position);
    slash.transform.localScale = base.transform.localScale;
    Destroy(slash, 1f);
  }
  /// <summary>
  /// Sound callbacks for the normal and strong slash animations.
  /// </summary>
  void AnimCallNormalSlash()
  {
    SoundManager.Ins.SePlayOneShot(10);
  }
  void AnimCallNormalStrongSlash1()
  {
    SoundManager.Ins.SePlayOneShot(55);
  }
  void AnimCallNormalStrongSlash2()
  {
    SoundManager.Ins.SePlayOneShot(56);
  }

}
