/*
 * Holds the scene's shared references. Awake publishes the instance as Ins; Init then logs Steam
 * status, creates one persistent fade canvas, finds the camera, input and top UI, and loads many
 * prefabs from Resources for other scripts to spawn. Scene changes take two steps: SceneFadeChange
 * stores the target and starts a fade-in, then Update loads that scene once the fade panel reports
 * the fade-in done. It also wraps Steam achievements, pausing through Time.timeScale,
 * world-to-canvas conversion and damage text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Steamworks;

public class GameManager : MonoBehaviour
{
    public enum EAtkHit
    {
        Single,
        Mult,
        MAX
    }

    public enum EAttackType
    {
        Normal,
        Special,
        MAX
    }
    public enum InpuMode
    {
        Keyboard,
        GamePad
    }
    public enum SceneLoadType
    {
        Title,
        Fist,
        SaveSlotLoadGame,
        SaveSlotStartNewGame,
        GameClear
    }

    public bool Dbug;
    /// <summary>
    /// Assigned in Awake before Init runs, so Init and anything it calls can already use it.
    /// </summary>
    public static GameManager Ins;
    public Player mPlayer;
    public GameObject mPlayerObj;
    public GameObject mBossPrePos;
    [System.NonSerialized] public PlayerInputManger mInput;
    public InpuMode mInpuMode;
    [System.NonSerialized] public GameObject mFloorCntUIPref;
    [System.NonSerialized] public GameObject mGameClearUIPref;
    [System.NonSerialized] public GameObject mEffectPref;
    [System.NonSerialized] public GameObject mCoinPref;
    [System.NonSerialized] public GameObject mCoinEffectPref;
    [System.NonSerialized] public GameObject mBlockPref;
    [System.NonSerialized] public GameObject mThroughPref;
    [System.NonSerialized] public GameObject mTreasurePref;
    [System.NonSerialized] public GameObject mFiaBallPref;
    [System.NonSerialized] public GameObject mItemObjPref;
    [System.NonSerialized] public GameObject mTopUI;
    [System.NonSerialized] public Camera mCamera;
    [System.NonSerialized] public GameObject mAtkItem00;
    [System.NonSerialized] public GameObject mAtkItemSyuri;
    [System.NonSerialized] public GameObject mHealEffect;
    [System.NonSerialized] public GameObject mPreAtkEffect;
    [System.NonSerialized] public GameObject mHukiyaBullet;
    [System.NonSerialized] public GameObject mHitEffectA;
    [System.NonSerialized] public GameObject mDamegeFontPref;
    [System.NonSerialized] public GameObject mHealItemPref;
    [System.NonSerialized] public GameObject mExploBaseEfffPref;
    [System.NonSerialized] public GameObject mSmokeEfffPref;
    [System.NonSerialized] public GameObject mTextPref;
    [System.NonSerialized] public GameObject mBlockCrackEffPref;
    [System.NonSerialized] public GameObject mGKBallPref;
    [System.NonSerialized] public GameObject mSkillBulletPref;
    [System.NonSerialized] public GameObject mSkillEffect;
    [System.NonSerialized] public GameObject mEffCircleHit;
    [System.NonSerialized] public GameObject mBlueSlash;
    [System.NonSerialized] public GameObject mDogeStr;
    [System.NonSerialized] public GameObject mBossRock;
    [System.NonSerialized] public GameObject mSoulPref;
    [System.NonSerialized] public GameObject mVerticalRay;
    [System.NonSerialized] public GameObject mCircleExplo;
    [System.NonSerialized] public GameObject mSyurikenS;
    [System.NonSerialized] public GameObject mSyurikenM;
    [System.NonSerialized] public GameObject mSyurikenL;
    [System.NonSerialized] public GameObject mSickle;
    [System.NonSerialized] public GameObject mBigBullet;
    [System.NonSerialized] public GameObject mShockWave;
    [System.NonSerialized] public GameObject mEnemyExplo;
    [System.NonSerialized] public GameObject mDamageBruningFlame;
    [System.NonSerialized] public GameObject mEnemyAttachArmor;

    public GameObject mClearDisp;
    public int mPopTresureMoney = 5;
    public bool mIsPause;
    public int mMonyValue = 1;
    int mStageNo;
    /// <summary>
    /// Set by SceneFadeChange and read by Update when the fade-in ends.
    /// </summary>
    string nextSceneName;
    /// <summary>
    /// Defaults to Fist until a caller sets another load type. Static, so it survives a scene load.
    /// </summary>
    static SceneLoadType mScneLoadType = SceneLoadType.Fist;
    void OnGUI()
    {
    }
    public int GetStageNo()
    {
        return mStageNo;
    }
    public void SetStageNo(int stageNo)
    {
        mStageNo = stageNo;
    }
    /// <summary>
    /// Also stores the stage number as a side effect, even for values outside 0–5, which map to
    /// "title".
    /// </summary>
    public string GetSceneName(int stageNo)
    {
        mStageNo = stageNo;
        if (stageNo == 0) return "stage0";
        if (stageNo == 1) return "stage1";
        if (stageNo == 2) return "stage2";
        if (stageNo == 3) return "stage3";
        if (stageNo == 4) return "stage4";
        if (stageNo == 5) return "stage5";

        return "title";
    }
    public void SetScneLoadType(SceneLoadType type)
    {
        mScneLoadType=type;
    }
    public SceneLoadType GetScneLoadType()
    {
        return mScneLoadType;
    }
    void Awake()
    {
        Ins = this;
        Init();
        DG.Tweening.DOTween.Init();

    }

    /// <summary>
    /// Needs mPlayerObj assigned in the inspector, since the input component is read from it.
    /// </summary>
    void Init()
    {
        if (SteamManager.Initialized)
        {
            Debug.Log(string.Format("Steamの初期化成功, AppID : {0}", SteamUtils.GetAppID()));
        }
        else
        {
            Debug.Log("StamAPI初期化失敗しました");
        }

        //フェードオブジェクトの生成
        if (GameObject.Find("FadeCanvas") == null)
        {
            Object Panel = Instantiate((GameObject)Resources.Load("Pref/FadeCanvas"));//オブジェクトを生成
            Panel.name = "FadeCanvas";//オブジェクトに名前を与える
            DontDestroyOnLoad(Panel);
        }
        // Falls back to the Stage2 camera name when MainCamera is absent.
        GameObject obj = GameObject.Find("MainCamera");
        if (obj == null)
        {
            obj = GameObject.Find("MainCameraStage2");
        }
        mCamera = obj.GetComponent<Camera>();
        mInput = mPlayerObj.GetComponent<PlayerInputManger>();

        //UIの検索
        mTopUI = Util.FindObj("TopUI");

        // Resources.Load with as GameObject gives null for a missing path, and the field simply
        // stays null.
        mCoinPref = Resources.Load("Pref/coin") as GameObject;
        mCoinEffectPref = Resources.Load("Pref/coinEffect") as GameObject;
        mBlockPref = Resources.Load("Pref/block") as GameObject;
        mFiaBallPref = Resources.Load("Pref/FireBall") as GameObject;
        mAtkItem00 = Resources.Load("Pref/atkItem/Kunai") as GameObject;
        mHealEffect = Resources.Load("Pref/effect/healEffect") as GameObject;
        mPreAtkEffect = Resources.Load("Pref/effect/preAtkSign") as GameObject;
        mExploBaseEfffPref = Resources.Load("Pref/effect/explotionBaseEff") as GameObject;
        mSmokeEfffPref = Resources.Load("Pref/effect/smokeA") as GameObject;
        mBlockCrackEffPref = Resources.Load("Pref/effect/BlockCrack") as GameObject;
        mHukiyaBullet = Resources.Load("Pref/enemyBullet/needle") as GameObject;
        mBigBullet = Resources.Load("Pref/enemyBullet/EnemyBigBullet") as GameObject;
        mHitEffectA = Resources.Load("Pref/effect/hitEffectA") as GameObject;
        mDamegeFontPref = Resources.Load("Pref/damageText") as GameObject;
        mHealItemPref = Resources.Load("Pref/heatItem") as GameObject;
        mTextPref = Resources.Load("Pref/shopIcon/valueText") as GameObject;
        mGKBallPref = Resources.Load("Pref/enemyBullet/GkBall") as GameObject;
        mSkillBulletPref = Resources.Load("Pref/atkItem/bullet") as GameObject;
        mSkillEffect = Resources.Load("Pref/effect/skillEffect") as GameObject;
        mEffCircleHit = Resources.Load("Pref/effect/hit_0") as GameObject;
        mBlueSlash = Resources.Load("Pref/effect/slash_0") as GameObject;
        mDogeStr = Resources.Load("Pref/dogeStr") as GameObject;
        mBossRock = Resources.Load("Pref/enemyBullet/bossAtkRock") as GameObject;
        mSoulPref = Resources.Load("Pref/enemy/icon/SoulItem") as GameObject;
        mVerticalRay = Resources.Load("Pref/enemyBullet/varticalRay") as GameObject;
        mCircleExplo = Resources.Load("Pref/enemyBullet/circleExplo") as GameObject;
        mShockWave = Resources.Load("Pref/enemyBullet/ShockWave") as GameObject;
        mSyurikenS = Resources.Load("Pref/atkItem/syurikenS") as GameObject;
        mSyurikenM = Resources.Load("Pref/atkItem/syurikenM") as GameObject;
        mSyurikenL = Resources.Load("Pref/atkItem/syurikenL") as GameObject;
        mSickle = Resources.Load("Pref/atkItem/sickle") as GameObject;
        mEnemyExplo = Resources.Load("Pref/enemyBullet/EnemyEffectExplosion") as GameObject;
        mDamageBruningFlame = Resources.Load("Pref/enemyBullet/BurningFlame") as GameObject;
        mEnemyAttachArmor = Resources.Load("Pref/itemObj/EnemyAttachArmor") as GameObject;
        if (mClearDisp != null)
            mClearDisp.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        // Polls every frame; clearing the flag after loading keeps the scene from loading again on
        // the next frame.
        if (FadePanel.Ins.IsFadeInEnd())
        {
            SceneManager.LoadScene(nextSceneName);
            FadePanel.Ins.FadeOut();
            FadePanel.Ins.SetFadeInEnd(false);
        }
    }

    /// <summary>
    /// Uses Steamworks: it requests current stats, gets the achievement API name at index no, skips
    /// it if already unlocked, then sets it and stores stats so the unlock is committed.
    /// </summary>
    public void UnlockAhivement(uint no)
    {
        if (SteamUserStats.RequestCurrentStats())
        {
            string achievementName = SteamUserStats.GetAchievementName(no);

            bool isAchieved = false;
            SteamUserStats.GetAchievement(achievementName, out isAchieved);

            if (isAchieved)
            {
                Debug.Log("解除済みなのでスキップ");
                return;
            }

            if (SteamUserStats.SetAchievement(achievementName))
            {
                Debug.Log("実績解除成功");
                if (SteamUserStats.StoreStats())
                {
                    Debug.Log("実績ポップアップ");
                }
                else
                {
                    Debug.Log("実績ポップアップ失敗");
                }
            }
            else
            {
                Debug.Log("実績解除失敗");
            }
        }
        else
        {
            Debug.Log("ユーザーデータ取得失敗");
        }
    }

    /// <summary>
    /// ワールド座標からcanvasのUI座標に変換
    /// </summary>
    /// <param name="pos">ワールド座標</param>
    /// <returns></returns>
    public Vector2 SetUIPos(Vector2 pos)
    {
        // Viewport coordinates run 0–1 across the screen and are then mapped into the canvas by
        // CanvasRoot.
        var view = mCamera.WorldToViewportPoint(pos);

        return CanvasRoot.Ins.WordPointToCanvas(view);
    }
    /// <summary>
    /// Pausing stops scaled time and the player. Unpausing restores scale 1 and calls Resume, which
    /// clears mIsPause again.
    /// </summary>
    public void Pause(bool f)
    {
        mIsPause =f;
        if (mIsPause)
        {
            Time.timeScale = 0;
            mPlayer.Pause();
        }
        else
        {
            Time.timeScale = 1;
            Resume();
        }
       
    }
    /// <summary>
    /// On its own this does not reset Time.timeScale, so callers outside Pause keep whatever scale
    /// is set.
    /// </summary>
    public void Resume()
    {
        mIsPause = false;
        mPlayer.Resume();
    }

    public void SceneFadeChange(string name)
    {
        nextSceneName= name;
        FadePanel.Ins.FadeIn();
    }
    public void ReturnTitle()
    {
        // Unpaused first, since FadePanel runs on scaled time; the title is hosted by stage1, as
        // StaffRoll goes back to it.
        Pause(false);
        SetScneLoadType(SceneLoadType.Fist);
        SceneFadeChange("stage1");
    }
    /// <summary>
    /// The text is parented under the canvas rect before scaling, so 0.7 is relative to the canvas.
    /// </summary>
    public void CreateText(int valu,Vector3 pos,Color _color)
    {
        GameObject obj = Util.Instans(mDamegeFontPref);
        obj.GetComponent<commonText>().SetupDamage(valu,pos,_color);
        obj.transform.SetParent(CanvasRoot.Ins.GetRect());
        obj.transform.localScale = new Vector3(0.7f, 0.7f, 1);
    }
    /// <summary>
    /// Unit vector from pos toward the player's centre; if the two points coincide, Normalize
    /// leaves a zero vector.
    /// </summary>
    public Vector2 GetPlayerVec(Vector3 pos)
    {
        Vector2 vec = mPlayer.GetCenterPos() - pos;
        vec.Normalize();
        return vec;
    }
}
