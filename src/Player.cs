/*
 * Central player component that builds on Character and links the sibling components and named
 * child objects it finds in Awake. Awake registers seven ability components in a fixed order, and
 * while unpaused, alive and in Move mode, Update runs each ability's Input then Process every
 * frame. Hits come in through PlayerDamage, which changes life, state and knockback here and then
 * starts the Invin flashing coroutine that keeps mIsDamage set. PlayerReset and Resurrection
 * rebuild life, skill gauge, weapon size and money from the current save data and push them to
 * StatusUIManager. Attack data set by animation events through SetAtkInfo is held in mAtkInfo
 * until GetAtkInfo passes it to the attack collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using HitStopAnim;
using UnityEngine.SceneManagement;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// mLIFE, mMaxLIFE and mIsDeath are not declared in this class and come from Character.
/// </summary>
public class Player : Character
{
    //------------------------
    // デバック用
    //------------------------
    public bool mDebugDraw = true;

    private GUIStyle m_guiStyle;
    private GUIStyleState m_styleState;

    void OnGUI()
    {
    }
    //------------------------
    // 変数
    //------------------------
    public enum InputMode
    {
        Move, //定常
        UI, //UI操作用
        OptionUI, //オプション画面のみ
        Menu,
        Talk
    }

    //入力モード
    public InputMode mInputMode;

    //-------------------------
    //プレイヤー実弾発射位置
    [System.NonSerialized]
    public GameObject mShotPosObj;   //発射位置

    //プレイヤー入力
    [System.NonSerialized]
    public PlayerInputManger mInput;

    //プレイヤー移動
    [System.NonSerialized]
    public PlayerMove mMove;

    //エフェクトの発生位置
    [System.NonSerialized]
    public GameObject EffectPosObj;            //プレイヤーから見たエフェクトの発生位置
    [System.NonSerialized]
    private BoxCollider2D mAtkCol; //通常攻撃判定用コリジョン

    [System.NonSerialized]
    public Animator mAnim;
    [System.NonSerialized]
    public Animator mEffectAnime;

    //タイトルシーンかどうかを判定
    [System.NonSerialized]
    private bool mIsTitle = false;
    [System.NonSerialized]
    public bool isShopHit = false;  //店に入ったかどうか
    [System.NonSerialized]
    public bool IsShopStayDoor = false; //店の前で待機中
    [System.NonSerialized]
    public bool IsBossArea = false; //ピンチのかけらエリアにいるかどうか

    //アニメで移動させるか
    [System.NonSerialized]
    public bool mIsAnimeMove = false;

    //スキル
    [System.NonSerialized]
    public PlayerSkill mSkill;

    //アイテム
    [System.NonSerialized]
    public playerItem mItem;

    //エネミーのつかみ位置
    [System.NonSerialized]
    public GameObject mGrabPos;

    //ダメージ管理
    [System.NonSerialized]
    public PlayerDamage mDamage;

    /// <summary>
    /// Set in the inspector, because Awake uses it before assigning anything to it. Awake then
    /// unparents it, so it does not move with the player, and Resurrection moves it back to the
    /// resurrection point.
    /// </summary>
    public GameObject mShotUnit;    //隠弾丸のプレイヤーから渡されるスクリプト

    /// <summary>
    /// Invin sets this for the whole knockback and flash sequence. PlayerDamage.Damage ignores
    /// every hit while it is true.
    /// </summary>
    public bool mIsDamage = false;  //ダメージを受けたか。ダメージモーション時にも使用
    public bool mIsAddAction = false; //追加入力が可能だったか

    public bool mIsShotOver = false;   //隠打ち撃ち抜きに切り替えるフラグ
    public GhostSprites mGhostSprite;  //残像

    //攻撃の種類
    public enum AtkType
    {
        Default,
        Skill,
        Bullet,
        Break,
        Countor,
    }

    //ダメージ判定の種類
    public enum DamageType
    {
        nromal,
        range,
        Homing,
        damageFloar,
    }
    /// <summary>
    /// PlayerDamage writes this before deciding how a hit resolves. Invin skips its 0.15 s opening
    /// delay only for damageFloar.
    /// </summary>
    public DamageType mDamageType = DamageType.nromal;

    //復活地点
    private Vector2 mResurrectionPos;

    public Vector2 mExitPos = Vector2.zero;

    /// <summary>
    /// PlayerDamage sets this to 0.5 before each hit, so the inspector value only lasts until the
    /// first hit. Invin uses it as the knockback duration.
    /// </summary>
    public float mHitStopTime = 0.7f;   //ヒットストップ時間
    /// <summary>
    /// Holds the x component of the last hit's attack velocity and becomes the horizontal knockback
    /// speed in Invin.
    /// </summary>
    public float mDamageVec;    //ダメージを受けたときのノックバック
    private SpriteRenderer mSpRender;    //スプライトレンダー親のエクスポート

    private Material mMaterial;

    private p_AttackColi mAtkColObj;
    PlayerParameter mParam = new PlayerParameter();    //パラメーター

    private Pause mPause;

    //アニメから引かれる攻撃の情報
    public struct atkInfo
    {
        public string name;     //攻撃名
        public Vector2 atcVec;   //攻撃の発生ベクトル
        public float damage;    //攻撃利用

        public AtkType type;
    }
    /// <summary>
    /// Filled by SetAtkInfo and copied to the attack collider only when GetAtkInfo is called.
    /// </summary>
    private atkInfo mAtkInfo;

    //アニメ遷移中は動かない処理
    private bool mIsControll = true;

    private GameObject mLookAtObj;  //見ている方向のタイプ

    //ダメージポス
    private GameObject mDamagePos;

    private const int DEF_LIFE = 5; //初期HP

    //--------------------
    //プレイヤーの平癒能力
    //--------------------
    int ABILY_NUM = 7;
    /// <summary>
    /// The slot order is fixed in Awake. SetRangeWepon casts slot 2, so that slot must stay the
    /// PlayerThrowWepon.
    /// </summary>
    PlayerAbility[] mAbility = new PlayerAbility[7];

    /// <summary>
    /// A new random value from 0 to 999 on each SetAtkInfo call, passed with the attack so one
    /// swing can be told apart from the next.
    /// </summary>
    int mAtkSwichID;
    //----
    System.Collections.IEnumerator Invin()
    {

        mIsDamage = true;

        int flashCnt = 8;

        var waitTime = mHitStopTime / flashCnt;
        //モデルの点滅処理
        if (this.mDamageType != Player.DamageType.damageFloar)
            yield return new WaitForSeconds(0.15f);
        this.mMove.SetVelocity(new Vector2(mDamageVec, 0), mHitStopTime);

        this.mMove.ResetMoveSpeed();
        while (flashCnt > 0)
        {
            mSpRender.enabled = false;
            yield return new WaitForSeconds(0.05f);
            mSpRender.enabled = true;
            yield return new WaitForSeconds(0.05f);
           flashCnt--;
        }

        mIsDamage = false;

    }

    /// <summary>
    /// Checks only animator layer 0.
    /// </summary>
    public bool IsAnime(string name)
    {
        return mAnim.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    //攻撃のスイッチを送る
    public int GetAtkSwichID()
    {
        return mAtkSwichID;
    }


    //------
    //操作中かフラグを返します
    public bool IsControll()
    {
        return this.mIsControll;
    }
    //操作中かフラグを返します
    public void SetIsControll(bool f)
    {
        this.mIsControll = f;
    }


    public Material GetMaterial()
    {
        return this.mMaterial;
    }

    public void GhostReset()
    {
        this.mGhostSprite.trailSize = 0;
    }

    public GameObject GetDamageObj() { return this.mDamagePos; }

    //-------------------------------
    //タイトルで使うかのフラグ
    public void SetIsTitle(bool f)
    {
        this.mIsTitle = f;
    }
    //-------------------------------
    //現在座標を保険する処理
    //-------------------------------
    public void SetResurrectionPos(Vector2 pos)
    {
        this.mResurrectionPos = pos;
    }
    //-------------------------------
    //パラメータクラスを返す
    //-------------------------------
    public PlayerParameter GetParam()
    {
        return this.mParam;
    }
    //プレイヤーのステートマシーンを返す
    public PlayerStateMachine GetStateMachine()
    {
        return this.mState;
    }
    //プレイヤーのステートを確認する
    public PlayerStateMachine.State GetState()
    {
        return this.mState.GetState();
    }

    //強制ステート変更
    public void SetState(PlayerStateMachine.State _state)
    {
        this.mState.ChangeState(_state);
    }

    public bool IsPossibleMove()
    {
        return this.mState.IsPossibleMove();
    }
    
    //ヒットしたときの処理
    public void SetIsHit(bool isHit, bool isDeath, float damage)
    {
        mIsHit = isHit;

        //空中で攻撃した後にダメージを受けた時のコンボ判定用
        if (mIsHit && mState.IsAirAtk())
        {
            mIsAirComb = true;
            mMove.StayAir();
        }

        // A killing blow freezes animation and movement for 0.2 s, unless the state machine
        // reports a dash.
        if (isDeath && !mState.IsDash())
            StartCoroutine(Wait(0.2f));
    }

    /// <summary>
    /// Uses real time, so the pause lasts the full duration even when Time.timeScale is slowed or
    /// zero.
    /// </summary>
    public IEnumerator Wait(float duration)
    {
        this.mState.PauseAnime();
        this.mMove.SetMoveLock(true);
        yield return new WaitForSecondsRealtime(duration);
        this.mMove.SetMoveLock(false);
        this.mState.ResumeAnime();
    }
    //スキルで停止解除
    public void DashReset()
    {
        this.mMove.InitGrav();
        this.mIsAddAction = false;
        this.mMove.ResetMoveSpeed();

        this.mGhostSprite.trailSize = 0;
    }

    //----------------------
    // 体力が危険な状態かどうか
    // 回復アイテム保有数で判定
    //----------------------
    public bool IsDangerLife()
    {
        if (!mItem.IsUseHealItem())
            return false;

        if (mLIFE <= 2)
            return true;
        else
            return false;
    }

    //-------
    void Awake()
    {
        //ゲームビュー確認用
        var width = Screen.width;
        var height = Screen.height;

        mSpRender = GetComponent<SpriteRenderer>();
        mMove = GetComponent<PlayerMove>();
        mItem = GetComponent<playerItem>();
        mInput = GetComponent<PlayerInputManger>();
        mAnim = GetComponent<Animator>();
        mGhostSprite = GetComponent<GhostSprites>();
        mSkill = GetComponent<PlayerSkill>();
        mSkill.Setup();

        this.mRenderer = GetComponent<SpriteRenderer>();
        mState = GetComponent<PlayerStateMachine>();

        mPause = GetComponent<Pause>();

        mDamage = transform.Find("damegeCol").GetComponent<PlayerDamage>();
        mDamage.Setup(this);

        mAtkCol = this.transform.Find("crossdAttackCol").GetComponent<BoxCollider2D>();
        mState.Init(this, mAnim);

        mShotPosObj = this.transform.Find("ShotPos").gameObject;

        //通常攻撃処理
        mAtkColObj = transform.Find("crossdAttackCol").GetComponent<p_AttackColi>();

        //ロックオンターゲット位置
        mLookAtObj = transform.Find("LookAtObj").gameObject;
        mDamagePos = transform.Find("damagePos").gameObject;
        //エフェクトの発生位置
        this.mEffectAnime = transform.Find("effectPos").GetComponent<Animator>();
        this.EffectPosObj = transform.Find("effectPos").gameObject;

        mGrabPos = transform.Find("grabPos").gameObject;
        //---
        var shotUnit = transform.Find("shotUnit").gameObject.transform;
        // The shotUnit child transform is handed to the unit before the unit is detached from its
        // parent.
        this.mShotUnit.GetComponent<PlayerShotUnit>().SetUp(shotUnit, this);
        mShotUnit.transform.parent = null;
        //---
        mLIFE = DEF_LIFE;
        mMaxLIFE = DEF_LIFE;

        //----
        //トゥーンフラグ用
        mMaterial = mRenderer.material;
        // Starts with the inner glow off and the sprite fully visible.
        if (mMaterial != null)
        {
            mMaterial.SetFloat("_InnerGlowHQ_Intensity_1", 0f);
            mMaterial.SetFloat("_InnerGlowHQ_Size_1", 0f);
            mMaterial.SetFloat("_SpriteFade", 1f);
        }
        //---------------------------------------
        // プレイヤーの挙動の登録
        //---------------------------------------
        mAbility[0] = GetComponent<PlayerDash>();
        mAbility[1] = GetComponent<PlayerSquat>();
        mAbility[2] = GetComponent<PlayerThrowWepon>();
        mAbility[3] = GetComponent<PlayerAirDownAtk>();
        mAbility[4] = GetComponent<PlayerUpAtk>();
        mAbility[5] = GetComponent<PlayerJump>();
        mAbility[6] = GetComponent<PlayerAtk>();

        // Init runs on every ability with this player before any Update can call Input or Process.
        for (int i = 0; i < ABILY_NUM; i++)
        {
            mAbility[i].Init(this);
        }
        this.mParam.Setup();

    }

    //スキルの隠シャドウで停止した時の情報を戻す
    public void DashEndSetParam()
    {
        mMove.InitGrav();
        mMove.SetMoveSpeed(2f);
        mGhostSprite.trailSize = 0;
        mIsAddAction = false;
        mIsHit = false;
    }
    //---
    //お金設置
    public void SetMoney(int value)
    {
        mParam.SetMoney(value);
    }
    //--------
    //スキル攻撃の停止を解除するために使用する
    public void animeParamReset()
    {
        mMove.InitGrav();
        mIsAddAction = false;
        mIsHit = false;
        mGhostSprite.trailSize = 0;
        mMove.ResetMoveSpeed();
        mAtkCol.enabled = false;
    }

    //
    void StatuUpUIUpdate()
    {
        //UIにパラメータを渡す
        StatusUIManager.Ins.Init(mMaxLIFE, mSkill.GetMax());

        StatusUIManager.Ins.SetHP(mMaxLIFE);
        StatusUIManager.Ins.SetSkillVal(mSkill.GetMax());
        StatusUIManager.Ins.SetMoney(mParam.GetMoney());
    }
    //----------------
    //プレイヤーパラメータの初期化
    //----------------
    public void PlayerParamInit()
    {
        mParam.LevelSet(PlayerParameter.Type.Hp, 0);
        mMaxLIFE = DEF_LIFE;
        LifeMax();
        mParam.LevelSet(PlayerParameter.Type.Sp, 0);
        mSkill.LevelSet(0);
        mParam.LevelSet(PlayerParameter.Type.Syuriken, 0);
       
        SetRangeWepon(PlayerThrowWepon.type.SyurikenS);
    }

    //-------------------
    //プレイヤーのプレイ中の状態をリセットさせます
    public void PlayerReset(bool animHide = true)
    {
        if (!mIsTitle)
        {

            if (StatusUIManager.Ins)
            {

                //現在被っているセーブのプレイヤーの値を戻す
                var saveManager = SaveManager.Ins;
                if (saveManager != null)
                {
                    if (saveManager.IsExistCurentSaveInfo())
                    {

                        //一度ゲームオブジェクト化されたプレイヤーのステータスを左右するオブジェクトの値を初期化する
                        PlayerParamInit();
                        var savePara = saveManager.GetCurrentSaveInfo();
                        if (savePara != null)
                        {
                            mParam.LevelSet(PlayerParameter.Type.Hp, savePara.HPLevel);
                            mMaxLIFE += savePara.HPLevel;
                        }
                        // Runs after mMaxLIFE has been raised, so life refills to the save-based
                        // maximum.
                        LifeMax();
                        mParam.LevelSet(PlayerParameter.Type.Sp, savePara.SPLevel);
                        mSkill.LevelSet(savePara.SPLevel);
                        mParam.LevelSet(PlayerParameter.Type.Syuriken, savePara.SyurikenLevel);
                        mParam.SetMoney(savePara.Money);
                        if (savePara.SyurikenLevel == 0)
                            SetRangeWepon(PlayerThrowWepon.type.SyurikenS);
                        else if (savePara.SyurikenLevel == 1)
                            SetRangeWepon(PlayerThrowWepon.type.SyurikenM);
                        else if (savePara.SyurikenLevel == 2)
                            SetRangeWepon(PlayerThrowWepon.type.SyurikenL);
                    }
                    else
                    {
                        PlayerParamInit();
                    }
                }

                //UIにパラメータを渡す
                StatuUpUIUpdate();

            }

            mItem.debugItemSet();
        }

        // Runs in every scene, title included, as does clearing input.
        PosZReset();

        mInput.Clear();
    }

    //プレイヤーの動きがロックされているか
    public bool IsOpenUI()
    {
        if (this.mInputMode != InputMode.UI)
            return false;
        else
            return true;
    }
    //他画面と通信するフラグをセットする
    public void OpenUI(bool f)
    {
        if (f)
            this.mInputMode = InputMode.UI;
        else
            this.mInputMode = InputMode.Move;

        mMove.ResetMoveSpeed();
    }



    //入力を禁止し、現状の移動を止める(セリフ中用)
    public void StopMove()
    {
        this.mMove.SetDirectionalInput(new Vector2(0, 0));
    }

    //プレイヤーの挙動の更新(入力、移動)
    void Update()
    {
        if (GameManager.Ins.mIsPause)
            return;

        if (this.mIsDeath)
            return;
        if (this.mInputMode != InputMode.Move)
            return;

        //回復アイテムの使用判定
        if (mInput.IsButtonDownHealItem(true) && mLIFE != mMaxLIFE)
        {
            mItem.useHealItem();
        }

        //各行動に関しての更新した内容を実行する
        if (this.mIsControll)
        {
            // Every ability gets Input then Process in slot order, from dash first to the basic
            // attack last, so earlier slots see the frame's input first.
            for (int i = 0; i < ABILY_NUM; i++)
            {
                mAbility[i].Input();
                mAbility[i].Process();
            }
        }


        //空中攻撃後はコンボ継続が可能な時間が少しある。時間が来ると重力を復帰する
        if (mIsAirComb)
        {
            mAirCombTimer += Time.deltaTime;
            if (mAirCombTimer >= MAX_AIR_COMB_FLOAT_TIME)
            {
                mAirCombTimer = 0;
                mMove.InitGrav();
                mIsAirComb = false;
            }
        }

    }

    //攻撃情報参照用
    public void GetAtkInfo()
    {
        mAtkColObj.SetAtkInfo(mAtkSwichID, mAtkInfo.atcVec, mAtkInfo.damage, mAtkInfo.type);
    }

    //攻撃オブジェクトのレイヤーの切り替え
    //1ボスの攻撃を跳ね返すときだけプレイヤーの通常のレイヤを入れる
    public void AnimeSetLayer(int layerNo)
    {
        switch (layerNo)
        {
            case 0:
                this.mAtkColObj.gameObject.layer = LayerMask.NameToLayer("P_Bullet");
                break;
            case 1:
                this.mAtkColObj.gameObject.layer = LayerMask.NameToLayer("PlayerGrab");
                break;
        }
    }

    //攻撃情報を生成するときに使用する
    public void SetAtkInfo(string animeName, float atkVecX, float atkVecY, float damage, AtkType _atkType = AtkType.Default)
    {
        this.mAtkInfo.name = animeName;
        this.mAtkInfo.atcVec.x = atkVecX;
        this.mAtkInfo.atcVec.y = atkVecY;
        this.mAtkInfo.damage = damage;
        this.mAtkInfo.type = _atkType;

        // Random.Range with int bounds excludes the upper bound, so the ID is 0 to 999.
        mAtkSwichID = UnityEngine.Random.Range(0,1000);
    }


    /// <summary>
    /// A fresh random 0 to 999 on each call, unrelated to mAtkSwichID. Bullets use it so each hit
    /// carries its own number.
    /// </summary>
    public int GetAtkNo() { return UnityEngine.Random.Range(0, 1000); }
    //前方向と逆方向を求めている
    KeyCode GetReversKeyCode()
    {

        KeyCode key = (KeyCode)0;

        if (GetLookAt() == 1)
        {
            key = KeyCode.LeftArrow;
        }
        else
        {
            key = KeyCode.RightArrow;
        }

        return key;
    }

    //アニメで稼働を許可するコール
    public void AnimeMoveStart()
    {
        this.mIsAnimeMove = true;
        this.mMove.SetVelocity(new Vector2(0, 0));
    }
    public void AnimeMoveEnd()
    {
        this.mIsAnimeMove = false;
    }
    /// <summary>
    /// 1 locks movement, and any other value unlocks it.
    /// </summary>
    public void AnimeMoveLock(int setNo)
    {
        this.mMove.SetMoveLock(setNo == 1 ? true : false);
    }

    /// <summary>
    /// Moves against the sign of the x scale. With scale.x of -1 the velocity is (1, 1) for 0.2 s.
    /// </summary>
    public void Atk3Jump(bool animHide = true)
    {
        var scale = this.gameObject.transform.localScale;
        var vec = new Vector2(-scale.x, 1);
        this.mMove.SetVelocity(vec, 0.2f);
    }

    //プレイヤー硬直
    public void Freaze(float freazeSec)
    {
        this.mMove.Freaze(freazeSec);
    }

    //HP回復
    // 死亡時にplayerからよぶととめられてる
    public void Recovery(int val, bool animeHide = false)
    {
        mLIFE += val;
        if (mMaxLIFE <= mLIFE)
        {
            mLIFE = mMaxLIFE;
        }


        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetHP(mLIFE);
        }

    }

    //----
    //スキル成長でHP上昇
    public void AddHP()
    {
        mParam.LevelUp(PlayerParameter.Type.Hp);
        this.mMaxLIFE++;
        LifeMax();
    }
    //スキル成長でスキルゲージ最大値上昇
    public void AddSP()
    {
        mParam.LevelUp(PlayerParameter.Type.Sp);
        var level = mParam.GetLevel(PlayerParameter.Type.Sp);

        mSkill.LevelSet(level);
    }

    //スキルゲージ回復用
    public void RecoverySP(int sp)
    {
        mSkill.AddVal(sp);
    }

    public void callInvin()
    {
        StartCoroutine("Invin");
    }

    //-------------------------------
    //プレイヤーHPの初期化
    //-------------------------------
    public void LifeMax()
    {
        mLIFE = mMaxLIFE;

        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetMaxHP(mMaxLIFE);
        }
    }

    //回復アイテムの最大値
    public void HealItemMax()
    {
        mItem.HealItemMax();
    }

    //------
    //復活処理
    //死亡時黒画面からリトライする際にも使用
    //------
    public void Resurrection(bool isCameraReset)
    {
        if (mShotUnit != null)
        {
            mShotUnit.GetComponent<PlayerShotUnit>().SetResetPos();
        }
        LifeMax();
        mSkill.Max();
        HealItemMax();

        mIsDeath = false;
        isShopHit = false;
        IsShopStayDoor = false;
        mIsShotOver = false;
        mState.ChangeState(PlayerStateMachine.State.wait);

        PlayerReset();

        if (isCameraReset)
            mCameraManager.Ins.PlayerDeathCamera(transform, mResurrectionPos);

        transform.position = mResurrectionPos;
        mShotUnit.transform.position = mResurrectionPos;

        PosZReset();
    }



    //Z座標をリセットする
    public void PosZReset()
    {
        var pos = this.transform.position;
        pos.z = 0;
        this.transform.position = pos;
    }

    //プレイヤーの視線方向を求めている
    public int GetLookAt(bool animeHide = false)
    {
        int mLookAt = 0;

        if (transform.localScale.x < 0)
        {
            mLookAt = 1;
        }
        else
        {
            mLookAt = -1;
        }

        return mLookAt;
    }

    //指定座標からプレイヤーへの方向ベクトルを求める
    public Vector2 GetPlayerVec(Vector3 pos)
    {
        var vec = (Vector2)(GetCenterPos() - pos);
        vec.Normalize();

        return vec;
    }
    //プレイヤーの中心座標取得
    public Vector3 GetCenterPos()
    {
        return this.mLookAtObj.transform.position;
    }
    //プレイヤーのtransf取得
    public Transform GetCenterTransform()
    {
        return this.mLookAtObj.transform;
    }

    public bool IsDeath()
    {
        return mIsDeath;
    }

    //--------------
    //ポーズ
    public void Pause()
    {
    }

    //プレイヤーの再開時
    public void Resume()
    {
        mState.ChangeState(PlayerStateMachine.State.wait);
    }


    /*--------------------------------
    自力武器交換用
    --------------------------------*/
    //武器交換ゲージを閉じた際に呼び出す処理
    public void CloseChangeWindow()
    {
        mState.ChangeState(PlayerStateMachine.State.wait);
    }
    //----
    private void objDes(GameObject obj)
    {
        Destroy(obj);
    }


    //プレイヤーの武器属性切り替え処理
    public void SetRangeWepon(PlayerThrowWepon.type _type)
    {
        PlayerThrowWepon _wepon = mAbility[2] as PlayerThrowWepon;
        _wepon.SetType(_type);

        if (_type == PlayerThrowWepon.type.SyurikenM)
            this.mParam.LevelSet(PlayerParameter.Type.Syuriken, 1);
        else if (_type == PlayerThrowWepon.type.SyurikenL)
            this.mParam.LevelSet(PlayerParameter.Type.Syuriken, 2);
    }


    //デバックコマンド
    void DebugCommand()
    {
    }

    //ライフセット
    public void SetLife(int val)
    {
        mLIFE = val;
    }
    //ライフゲット
    public int GetLife() { return mLIFE; }

    //ライフダメージ
    public void DamageLife(int val)
    {
        mLIFE -= val;
    }


    //--------------
    //サウンド用
    //--------------
    public void SoundAtk1() { SoundManager.Ins.SE_Slash04(); }
    public void SoundAtk2() { SoundManager.Ins.SE_Slash04(); }
    public void SoundAtk3() { SoundManager.Ins.SE_Slash04(); }
    public void SoundAtk4() { SoundManager.Ins.SE_Slash04(); }

    //隙間の行動追加
    public void AnimeAddAction(int f)
    {
        mIsAddAction = (f == 1 ? true : false);
    }
    /// <summary>
    /// Air-combo state shared by SetIsHit and Update. It is cleared by DashEndSetParam,
    /// animeParamReset and the timer.
    /// </summary>
    bool mIsHit = false;
    bool mIsAirComb = false;
    float mAirCombTimer = 0;
    const float MAX_AIR_COMB_FLOAT_TIME = 0.7f;

    //プレイヤーの状態
    private PlayerStateMachine mState;

    //デバック
    public GameObject debug_obj;
}
