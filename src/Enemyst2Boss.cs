/*
 * Runs a stationary, three-phase boss fight. BattleStart moves the phase out of Wait. AIUpdate
 * then plays a two-second entry, enables the collider and enters phase One; the phase advances
 * when mLife falls below 70% and then 40% of the starting life. Each phase runs its own loop on
 * the shared mState, Wait → Default → Find → PreparaAtk → Atk → Default, and CommonFindState
 * chooses melee or shot from whichever search trigger sees the player. Attacks spawn lightning
 * prefabs. DamageFunc handles death and stagger, and ReStart restores the state for a retry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Enemyst2Boss : EnemyControll
{

    public enum Phase
    {
        Wait,
        BattaleStart,
        One,
        Two,
        Three,

    }

    /// <summary>
    /// The span from Start to RL, four values, sizes mHorizonLightningPosList.
    /// </summary>
    public enum WipState
    {
        Start,
        R,
        L,
        RL
    }

    /// <summary>
    /// Max is a count used as the exclusive upper bound when State3 picks a random sub-attack.
    /// </summary>
    public enum LastState {
        TargetLightning,
        Press,
        Wip,
        Max,
    }


    private WipState mWipState;
    private LastState mLastSubState;
    /// <summary>
    /// Pairs a spawn transform with whether the horizontal lightning should be mirrored.
    /// </summary>
    struct HorizonPosData
    {
        public bool isFlip;
        public Transform trans;
    }
    /// <summary>
    /// Four slots, indexed 0–3 as in the diagram above GetHorizonTransforme, which may pick any of
    /// them.
    /// </summary>
    public Transform[] mHorizonLightningPosList = new Transform[WipState.RL - WipState.Start + 1];
    /// <summary>
    /// Shot positions 0–4 are filled in Start; mShotPosNo cycles through them and also selects the
    /// warning-effect position.
    /// </summary>
    private Transform[] mShotTransList = new Transform[5];
    private Transform[] mPreAtkEffectTrans = new Transform[5];
    private Transform[] mMeleeEffectTrans = new Transform[2];

    /// <summary>
    /// Moving cursor for sequential lightning; LightningStartposReset puts it back on shotPos.
    /// </summary>
    Vector3 mLightningStartPos = new Vector3(0,0,0);
    
    /// <summary>
    /// Shared by the entry delay and the horizontal lightning delays; each use resets it to zero
    /// when it fires.
    /// </summary>
    public float mWipTimer = 0.0f;
    public GameObject mPrefLightning;
    public GameObject mHorizonLightning; 
    public BossKillFade mBossKillFade;


    /// <summary>
    /// While true, AIUpdate returns early and the whole fight pauses.
    /// </summary>
    public bool mIsStopAtk = false;


    public GameObject mStartPos;

    private int mLightningNum = 8;
    /// <summary>
    /// Sized to match mLightningNum; the two must change together or RandomLightning reads out of
    /// range.
    /// </summary>
    private float[] LightningRandomPosList = new float[8];
    /// <summary>
    /// X spacing between the bolts of AllRangeLightning.
    /// </summary>
    public float LightnigSpan = 0.5f;




    protected EnemySearch mRightSearch;
    protected EnemySearch mLeftSearch;
    private int mShotPosNo;
    /// <summary>
    /// Chosen by CommonFindState in phase One; phase Two overwrites it at random.
    /// </summary>
    public enum AtkState
    {
        Wait,
        Melee,
        Shot
    }
    AtkState mAtkState;


    private Phase mPhase;
    /// <summary>
    /// Life thresholds for entering phases Two and Three, computed once in Start.
    /// </summary>
    private int m2ndLife;
    private int m3ndLife;
    /// <summary>
    /// mLightningTime accumulates frame time toward 0.5-second spawn ticks, and mLightningCnt
    /// counts the bolts spawned so far.
    /// </summary>
    private float mLightningTime;
    private float mLightningCnt;
    private bool mIsSetUp;

    void OnGUI()
    {
    }
    /// <summary>
    /// At zero life or below, spawns an explosion, plays the kill fade and runs death handling.
    /// Otherwise it enters Damage only when there is no super armor, no attack in progress, an
    /// animator is present and the boss is not already in Damage, so repeated hits do not restart
    /// the stagger.
    /// </summary>
    protected override void DamageFunc(Vector2 atkVec, float damegeVal)
    {
        SoundManager.Ins.SE_Damage();
        if (mLife <= 0)
        {
            Util.Instans(GameManager.Ins.mEnemyExplo, transform.position);
            mBossKillFade.Play();
            DamageFuncDeath(atkVec);


        }
        else
        {


            if (mIsSuperArmor == false)
            {

                if (this.mState != EnemyControll.State.Atk)
                {
                    if (this.mAnim != null)
                    {
                        if (mState != State.Damage)
                        {
                            mAnim.SetBool("IsDamage", true);
                            this.mState = EnemyControll.State.Damage;
                        }
                    }
                }
            }
        }
    }
    private void AnimCallDef()
    {
        this.mState = EnemyControll.State.Default;
    }

    void Start()
    {
        SetUp(EnemyManager.EType.st2Boss);

        // Example: mSetLife 100 gives thresholds of 70 and 40; the int casts truncate, so 55 gives
        // 38 and 22.
        mLife = mSetLife;
        float startLife = mLife;
        m2ndLife = (int)(startLife * 0.7f);
        m3ndLife = (int)(startLife * 0.4f);

        mAtk = 1;
        mMass = 1.0f;
        mMoveSpeed = 0f;
        mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
        Init();
        mIsSuperArmor = true;
        mState = State.Wait;
        // Zero jump time, zero gravity and both stop flags keep the boss fixed in place for the
        // whole fight.
        this.timeToJumpApex = 0.0f;
        PreAtkSec = 1.0f;

        gravity = 0.0f;
        mStopCalcuVel = true;
        mIsMoveStop = true;


        mRightSearch = transform.Find("searchColRight").GetComponent<EnemySearch>();
        mLeftSearch = transform.Find("searchColLeft").GetComponent<EnemySearch>();

        //プレイヤー攻撃用のトランスフォーム取得
        mShotTransList[0] = transform.Find("shotPos");
        // Each of shotPos1–shotPos4 must exist, and each needs a child, because the loop below
        // reads GetChild(0) from them as warning-effect positions.
        mShotTransList[1] = transform.Find("shotPos1");
        mShotTransList[2] = transform.Find("shotPos2");
        mShotTransList[3] = transform.Find("shotPos3");
        mShotTransList[4] = transform.Find("shotPos4");


        // Index 0 uses its own "effectPos" child instead of a child of shotPos.
        mPreAtkEffectTrans[0] = transform.Find("effectPos");
        for (int i = 1; i < 5; i++)
        {
            mPreAtkEffectTrans[i] = mShotTransList[i].GetChild(0);
        }
        mMeleeEffectTrans[0] = transform.Find("MeleeEffectLeftSide");
        mMeleeEffectTrans[1] = transform.Find("MeleeEffectRightSide");
        
        mAnim = GetComponent<Animator>();

        LightningStartposReset();


        // The collider stays off until the entry animation finishes in AIUpdate, so the boss
        // cannot be hit during the intro.
        mCollider.enabled = false;


        // Random lightning slots are shotPos's x plus 0, 0.5, … 3.5 for the eight entries.
        for (int i = 0; i < mLightningNum; i++)
        {
            LightningRandomPosList[i] = mShotTransList[0].position.x + i * 0.5f;
        }

        mIsSetUp = true;

    }

    /// <summary>
    /// Unlike Start, ReStart restores gravity from mInitGravity and re-enables velocity
    /// calculation, and it resets life and the HP bar for a new attempt.
    /// </summary>
    public void ReStart()
    {
        mState = EnemyControll.State.Wait;
        mPhase = Phase.Wait;
        mLife = mSetLife;
        if (StatusUIManager.Ins !=null)
        {
            StatusUIManager.Ins.SetBossMaxHP(mLife);
        }


        gravity = mInitGravity;
        mStopCalcuVel = false;

        mPhase = Phase.Wait;
        LightningStartposReset();
        mCollider.enabled = false;
    }


    public void BattleStart()
    {

        // Acting only in the Wait phase means repeated calls do not replay the entry animation or
        // restart the boss music.
        if (this.mPhase == Phase.Wait)
        {

        mAnim.SetBool("IsEntry", true);
        mPhase = Phase.BattaleStart;
        SoundManager.Ins.PlayBGM((int)SoundManager.AudioID.BGM02_BOSS);

            if (StatusUIManager.Ins != null)
            {
                Debug.Log("mLife:" + mLife.ToString());
                StatusUIManager.Ins.SetBossMaxHP(mLife);
            }
        }
    }

    public void BattleEnd()
    {
        // Returning to Wait makes AIUpdate idle and lets BattleStart run again.
        mPhase = Phase.Wait;
    }


    private bool IsSearch()
    {
        // True when either side search trigger or the attack range sees the player.
        return (mRightSearch.mIsSearch || mLeftSearch.mIsSearch || mAtkRange.mIsSearch);
    }


    /// <summary>
    /// Melee takes priority when the attack range sees the player. If no trigger sees the player,
    /// mState stays Default and the check repeats next frame.
    /// </summary>
    private void CommonFindState()
    {      //プレイヤーに対して攻撃を行うかプレイヤーを追いかけるか分岐
        if (mAtkRange.mIsSearch)
        {       //insearch
            mState = State.Find;
            mAtkState = AtkState.Melee;
            return;
        }
        else
        {
            if (IsSearch() == true)
            {
                mState = State.Find;
                mAtkState = AtkState.Shot;
                return;
                }

            }
        }



        private void PressAtk()
    {

        // Only fires the animation trigger; the press itself plays out through the animator.
        mAnim.SetTrigger("IsAtk");

    }

    protected override void AIUpdate()
    {
        // AIUpdate does nothing until Start has filled in the transforms and search triggers.
        if (mIsSetUp == false)
        {
            return;
        }

        if (mIsStopAtk == true)
        {
            return;
        }
        switch (this.mPhase)
        {
            case Phase.BattaleStart:

                this.mWipTimer += Time.deltaTime;
                // The entry animation runs for two seconds before the HP bar appears and phase One
                // begins.
                if (this.mWipTimer >= 2.0f)
                {
                    if (StatusUIManager.Ins != null)
                    {
                        StatusUIManager.Ins.BossHPSetVisible(true, BossHpIcon.Stage.stage2);
                    }

                    mWipTimer = 0.0f;
                    mPhase = Phase.One;
                    mAnim.SetBool("IsEntry", false);
                    mCollider.enabled = true;
                }

                    break;
            case Phase.One:
                State1();
                // The threshold is checked after each phase step, and the comparison is strict:
                // with a threshold of 70, the boss stays in One at exactly 70 life. Resetting to
                // Wait makes the next phase wait for detection again.
                if (this.mLife < this.m2ndLife)
                {
                    mState = EnemyControll.State.Wait;
                    this.mPhase = Phase.Two;
                }
                break;
            case Phase.Two:
                State2();
                if (this.mLife < this.m3ndLife)
                {
                    mState = EnemyControll.State.Wait;
                    this.mPhase = Phase.Three;
                }
                break;
            case Phase.Three:
                State3();
                break;

            case Phase.Wait:
                break;
        }
    }

    
    /*     H
0                         3
              1      2
    */
    private HorizonPosData GetHorizonTransforme()
    {
        // Random.Range with int bounds excludes its maximum, so the index is 0–3; slots 0 and 2
        // are mirrored.
        HorizonPosData data;
        data.isFlip = false;
        int no = Random.Range(0, 4);
        data.trans = mHorizonLightningPosList[no];
        if ((no == 0) || (no == 2)) { 
            data.isFlip = true;
        }
        return data;
    }
    private void HorizonLightning(HorizonPosData data)
    {

        Debug.Log(this.transform);

        // Each horizontal lightning object is destroyed two seconds after it spawns.
        GameObject obj = Util.Instans(mHorizonLightning,data.trans.position);
        if (data.isFlip == true)
        {
            obj.transform.localScale = new Vector3(-1, 1, 1);
        }
        Destroy(obj, 2.0f);
    }

    private void HorizonLightning(bool isLeft , Transform transform)
    {
     
        GameObject obj = Util.Instans(mHorizonLightning, transform.position);
        // Mirroring on x flips the bolt to face left.
        if (isLeft == true)
        {
            obj.transform.localScale = new Vector3(-1, 1, 1);
        }
        Destroy(obj, 2.0f);
    }

    private void State1()
    {

        // Wait is handled in the default branch and moves to Default once any search trigger sees
        // the player.
        switch (this.mState)
        {

            default:


                if (this.mState == EnemyControll.State.Wait)
                {
                    if (this.IsSearch() == true)
                    {
                        this.mState = EnemyControll.State.Default;
                    }
                }

                break;

            case EnemyControll.State.Default:

                CommonFindState();
    


                break;



            case EnemyControll.State.Find:


                // When the attack delay expires, both timers are reloaded and a warning appears at
                // the current shot position before the wind-up.
                mAtkWaitTime -= Time.deltaTime;
                if (mAtkWaitTime <= 0.0f)
                {
                    ResetAtkWaitTime();
                    ResetPreAtkTime();
                    PreAtkEffect(mPreAtkEffectTrans[mShotPosNo]);
                    mState = State.PreparaAtk;
                }


                break;

            case EnemyControll.State.PreparaAtk:

                mPreAtkSec -= Time.deltaTime;
                // Only melee fires the press animation here; shot attacks fire their lightning on
                // the next frame, in Atk.
                if (mPreAtkSec <= 0.0f)
                {
                    if (mAtkState == AtkState.Melee)
                    {
                        PressAtk();
                    }
                    mState = State.Atk;
                }
                break;

            case EnemyControll.State.Atk:

                // A shot drops one bolt at the player and returns to Default at once.
                if (mAtkState == AtkState.Shot)
                {

                    ResetAtkWaitTime();
                    Lightning();
                    mState = State.Default;

                }
                else if (mAtkState == AtkState.Melee)
                {
                }
                break;
        }
    }

    //=================================================
    //2ndフェーズ
    private void State2()
    {

        // Phase Two has the same Wait and Find flow as phase One, but its wind-up counts up from
        // zero to a fixed two seconds instead of down from PreAtkSec.
        switch (this.mState)
        {

            default:

                if(this.mState == State.Wait)
                {
                    if (this.IsSearch() == true || this.mAtkRange.mIsSearch == true)
                    {
                        this.mState = State.Default;
                    }
                }

                break;

            case EnemyControll.State.Default:

                CommonFindState();

                break;

            case EnemyControll.State.Find:

                mAtkWaitTime -= Time.deltaTime;
                if (mAtkWaitTime <= 0.0f)
                {
                    ResetAtkWaitTime();
                    mPreAtkSec = 0.0f;
                    PreAtkEffect(mPreAtkEffectTrans[mShotPosNo]);
                    mState = State.PreparaAtk;
                }


                break;

            case EnemyControll.State.PreparaAtk:

                mPreAtkSec += Time.deltaTime;
                if (mPreAtkSec >= 2.0f)
                {
                    // The int overload returns 0 or 1, a 50/50 choice that replaces the type
                    // chosen by CommonFindState.
                    if (Random.Range(0, 2) == 0)
                    {
                        mAtkState = AtkState.Melee;
                        if (mWipState == WipState.Start)
                        {
                            // The melee pattern sends a mirrored bolt from slot 0 now; after two
                            // seconds in Atk, an unmirrored one follows from slot 1.
                            HorizonLightning(true,mHorizonLightningPosList[0]);
                            mAtkState = AtkState.Melee;
                        }
                    }
                    else
                    {
                        mAtkState = AtkState.Shot;
                    }

                    mState = State.Atk;
                }
                break;

            case EnemyControll.State.Atk:

                if (mAtkState == AtkState.Melee)
                {
                    mWipTimer += Time.deltaTime;
                    if (mWipTimer >= 2.0f)
                    {
                        mWipTimer = 0.0f;
                        HorizonLightning(false, mHorizonLightningPosList[1]);
                        mState = State.Default;
                    }


                }
                else if (mAtkState == AtkState.Shot)
                {

                    // Spawns one bolt every 0.5 seconds and finishes once the count exceeds 3, so
                    // four bolts over about two seconds.
                    RandomLightning();
                    if (mLightningCnt > 3.0f)
                    {
                        mLightningCnt = 0.0f;
                        ResetAtkWaitTime();
                        mState = State.Default;

                    }
                }
                break;
        }
    }

    //最終フェーズ
    private void State3()
    {

        // The final phase picks one of three sub-attacks at random after each two-second wind-up.
        switch (this.mState)
        {

            default:

                if (this.mState == State.Wait)
                {
                    if (this.IsSearch() == true)
                    {
                        this.mState = State.Default;
                    }
                }

                break;

            case EnemyControll.State.Default:

                CommonFindState();

                break;

            case EnemyControll.State.Find:

                mAtkWaitTime -= Time.deltaTime;
                if (mAtkWaitTime <= 0.0f)
                {
                    ResetAtkWaitTime();
                    mPreAtkSec = 0.0f;
                    PreAtkEffect(mPreAtkEffectTrans[mShotPosNo]);
                    mState = State.PreparaAtk;
                }
                break;



            case EnemyControll.State.PreparaAtk:

                mPreAtkSec += Time.deltaTime;
                if (mPreAtkSec > 2.0f)
                {
                    // The pick covers TargetLightning, Press and Wip, because Max is excluded.
                    mLastSubState = (LastState)Random.Range(0, (int)LastState.Max);
                    if (this.mLastSubState == LastState.Wip)
                    {
                        if (mWipState == WipState.Start)
                        {
                            Debug.Log("HorizonLightning");
                            HorizonLightning(GetHorizonTransforme());
                            mAtkState = AtkState.Melee;

                        }
                        
                    }
                    else if (mLastSubState == LastState.Press)
                    {
                        Debug.Log("PressAtk");
                        PressAtk();
                    }

                    else if (mLastSubState == LastState.TargetLightning)
                    {
                        Debug.Log("Lightning");
                        Lightning();
                    }
                    // Resets the lightning cursor after every pick so that sequential lightning
                    // starts from shotPos again.
                    LightningStartposReset();
                    mState = State.Atk;
                }
                break;

            case EnemyControll.State.Atk:

                // Wip fires a second random horizontal bolt after two seconds; the other two
                // sub-attacks have already acted, so they return to Default at once.
                if (mLastSubState == LastState.Wip)
                {
                    mWipTimer += Time.deltaTime;
                    if (mWipTimer >= 2.0f)
                    {
                        Debug.Log("State,Atk:HorizonLightning ");
                        mWipTimer = 0.0f;
                        HorizonLightning(GetHorizonTransforme());
                        ResetAtkWaitTime();
                        mState = State.Default;
                    }
                }
            
                else if (mLastSubState == LastState.TargetLightning)
                {


                        ResetAtkWaitTime();
                        mState = State.Default;

                }
                else if (mLastSubState == LastState.Press)
                {
                    ResetAtkWaitTime();
                    mState = State.Default;
                }
                break;
        }
    }
    /// <summary>
    /// Parents the auto-destroying warning effect to the given transform, so it follows that
    /// transform.
    /// </summary>
    protected void PreAtkEffect(Transform trans)
    {
        Vector3 pos = trans.position;
        Vector3 localScale = this.transform.localScale;

        EffectManger.EffectSetInfo info = new EffectManger.EffectSetInfo();
        info.type = EffectManger.EffectType.AtkWarning;
        info.trans = trans;
        info.isParent = true;
        info.isAutoDestroy = true;
        EffectManger.Ins.Create(info);
    }

    protected void PreMeleeEffect()
    {
        // Spawns hit effects at the left and right melee markers, copying each marker's scale, and
        // removes them after one second.
        for (int i = 0; i < 2; i++)
        {
            Vector3 pos = mMeleeEffectTrans[i].position;
            GameObject obj = Util.Instans(GameManager.Ins.mHitEffectA, pos);
            obj.transform.localScale = mMeleeEffectTrans[i].localScale;
            Destroy(obj, 1.0f);
        }

    }

    private void LightningStartposReset()
    {
        mLightningStartPos = mShotTransList[0].position;
    }

    //連続で出現する雷
    private void ContinuousLightning()
    {
        // Every 0.5 seconds, drops a bolt at the cursor and moves the cursor one unit right.
        mLightningTime += Time.deltaTime;
        if (mLightningTime >= 0.5f)
        {
            mLightningTime = 0.0f;
            Destroy(Util.Instans(mPrefLightning, mLightningStartPos), 1.5f);
            mLightningStartPos.x += 1;
            mLightningCnt++;

        }
    }

    //ランダム雷
    private void RandomLightning()
    {
        // Spawns at the boss and then moves only x to one of the mLightningNum slots; y and z stay
        // at the boss's position.
        mLightningTime += Time.deltaTime;
        if (mLightningTime >= 0.5f)
        {
            mLightningTime = 0.0f;
           GameObject obj = Util.Instans(mPrefLightning, this.gameObject.transform.position);
            Vector3 pos = obj.transform.position;
            pos.x = LightningRandomPosList[Random.Range(0, mLightningNum)];
            obj.transform.position = pos;

            mLightningCnt++;
            Destroy(obj, 2.0f);
        }
    }

    //全体に出現する雷
    private void AllRangeLightning()
    {
        // Places seven bolts at once, each LightnigSpan further right; with 0.5 they span three
        // units. The cursor is left advanced afterwards.
        for (int i = 0; i < 7; i++)
        {
            GameObject obj = Util.Instans(mPrefLightning, mLightningStartPos);
            mLightningStartPos.x += LightnigSpan;
            Destroy(obj, 1.0f);
        }
    }
    private void Lightning()
    {
        // Targets the player's x and z at shotPos's height, and the bolt lasts two seconds.
        Vector3 atkPos = GameManager.Ins.mPlayerObj.transform.position;
        atkPos.y = mShotTransList[0].position.y;
        Destroy(Util.Instans(mPrefLightning, atkPos), 2.0f);
    }

    public void Shot(Transform trans)
    {
        // The bullet spawns at trans but aims from the current shot position toward the player.
        // The normalized direction is scaled by 0.2, and damage is mAtk plus 0–4.
        GameObject obj = Util.Instans(GameManager.Ins.mHukiyaBullet, trans.position);
        Vector2 vec = GameManager.Ins.mPlayerObj.transform.position - mShotTransList[mShotPosNo].position;
        vec.Normalize();
        EnemyBullet script = obj.GetComponent<EnemyBullet>();
        script.Setup(mAtk + Random.Range(0, 5), -this.transform.localScale.x, 2.0f,false);
        script.SetDir(vec * 0.2f);
        ShotCount();
    }

    public void HomingShot(Transform trans)
    {
        GameObject obj = Util.Instans(GameManager.Ins.mBigBullet, trans.position);
        // Spawns a big homing bullet aimed at the player, then advances the shot position.
        obj.GetComponent<EnemyBullet>().Setup(EnemyBullet.Type.Homing, GameManager.Ins.mPlayer.transform, 1,7.0f, 0.5f);
        ShotCount();
    }
    public void CircleShot(Transform trans)
    {
        float rot = 0.0f;
        // Eight bullets, 45 degrees apart.
        for (int i = 0; i < 8; i++)
        {
            GameObject obj = Util.Instans(GameManager.Ins.mHukiyaBullet, trans.position);
            Vector2 vec = mShotTransList[mShotPosNo].position;
            // The angle is raised before use, so the bolts go out at 45°, 90°, … 360°. With sin
            // for x and cos for y, 360° points straight up and 90° points along +x.
            rot += 45;

            float r = 1.0f;
            double theta = rot * Mathf.Deg2Rad;
            double x = Mathf.Sin((float)theta) * r;
            double y = Mathf.Cos((float)theta) * r;
            Vector2 pos = new Vector2((float)x, (float)y);

            EnemyBullet script = obj.GetComponent<EnemyBullet>();
            script.Setup(mAtk + Random.Range(0, 5), this.transform.localScale.x, 2.0f,false);
            script.SetDir(pos * 0.2f);
        }
        // The whole ring advances the shot position only once.
        ShotCount();
    }


    private void ShotCount()
    {
        // Cycles through 0–4, matching the five shot and warning positions.
        mShotPosNo++;
        if (mShotPosNo >= 5)
        {
            mShotPosNo = 0;
        }
    }


    public void SE_Lightning()
    {
        SoundManager.Ins.SE_St2BossLightning();
    }
    public void SE_Muti()
    {
        SoundManager.Ins.SE_St2BossMuti();
    }
    public void SE_BustAtk()
    {
        SoundManager.Ins.SE_St2BossMBustAtk();
    }

}
