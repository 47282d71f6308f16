/*
 * Handles setup that every stage shares. The first instance to wake sets the static Ins reference,
 * Awake switches on the listed objects, and the player is placed at a child spawn point found by
 * name. LateStart runs its setup once, guarded by mIsLateStart, which Awake clears. It records the
 * stage number with GameManager, calls FadePanel.Ins.FadeOut, and then calls the overridable
 * ChildStart. CameraTargetPlayer picks the stage BGM and adds the player as a camera target.
 * ReStart revives the player and resets enemies, while GameOver and GameClear only set flags.
 */
using UnityEngine;
using static UnityEngine.UI.GridLayoutGroup;

//----------------------------------------
//! @brief　ステージ設計書
//!
//| タイトル        | ステージ基底クラス        |
//|-----------------|---------------------------|
//| プロジェクト名  | FAITH                     |
//| ファイル名      | StageManagerBase.cs    |
//| クラス名        | stageManagerBase       |
//| 処理名          | stageManagerBase       |
//| 入力条件        |                           |
//| 参照方法        |                           |
//| 出力条件        |                           |
//|-----------------|---------------------------|
//----------------------------------------

public class stageManagerBase : MonoBehaviour
{
    public bool mDebugMode = false;

    //! シングルトンインスタンス
    static public stageManagerBase Ins;
    public GameObject[] mChackPoints;   //! チェックポイントのオブジェクト取得
    public int mStageNo;                //! 現在のステージNo
    protected Player mPlayer;           //! プレイヤーのインスタンス
    protected GameObject mPlayerObj;    //! プレイヤーの持つオブジェクトインスタンス
    public GameObject mStartPos;        //! ステージのスポーン地点
    public GameObject mBossPrePos;
    public GameObject[] mStartActiveObject;

    protected bool IsGameOver = false;
    protected bool mIsGameClear = false;

    //! ゲームオーバー時にボタン表示までの時間
    protected float GameOverSec = 0;

    protected bool IsGameClear() { return mIsGameClear; }

    /// <summary>
    /// Maps a zero-based index to a slot name: 0 gives "Slot1", 1 gives "Slot2" and 2 gives
    /// "Slot3". Any other number, negatives included, returns null, so callers must check the
    /// result.
    /// </summary>
    public string GetSlotStr(int no)
    {
        switch (no)
        {
            case 0:
                return "Slot1";
            case 1:
                return "Slot2";
            case 2:
                return "Slot3";
        }
        return null;
    }

    //! プレイヤーにカメラを追従させる
    protected void CameraTargetPlayer(int StageNo)
    {
        // Stage numbers other than 1 to 3 leave no at 0, so PlayBGM gets index 0.
        int no = 0;
        if (StageNo == 1)
        {
            no = (int)SoundManager.BGMType.Stage1;
        }
        else if (StageNo == 2)
        {
            no = (int)SoundManager.BGMType.Stage2;
        }
        else if (StageNo == 3)
        {
            no = (int)SoundManager.BGMType.Stage3;
        }
        SoundManager.Ins.PlayBGM(no);

        Com.LuisPedroFonseca.ProCamera2D.mCameraManager.Ins.AddPlayerTarget();

        if(CanvasRoot.Ins != null)
        {
            CanvasRoot.Ins.SetVisibleUI(true);
        }
    }

    //----------------------------------------
    //! @brief　　　      初期化処理
    //! @date        2023/10/02
    //! @param (read only)  なし
    //! @param (read/write) なし　
    //! @param (out)        なし　
    //----------------------------------------
    void Awake()
    {
        // Only the first instance assigns Ins, and a later instance keeps the earlier reference.
        if (Ins == null)
        {
            Ins = this;
        }

        //! 開始前に指定オブジェクトをTrueにしていく。
        foreach (GameObject child in mStartActiveObject)
        { child.SetActive(true); }

        mIsLateStart = false;
    }

    protected virtual void ChildStart()
    {
    }

    /// <summary>
    /// プレイヤーを初期位置にセット
    /// </summary>
    /// <param name="isCameraReset">カメラをリセットする場合はトゥルー</param>
    protected void SetPlayerStartPos(bool isCameraReset)
    {
        //スタート地点を取得
        if (mDebugMode)
        {
            // Debug mode spawns from the child "startPos" and a normal run from "StageStartPos".
            // Find returns null for a missing child, and reading .gameObject then throws.
            mStartPos = transform.Find("startPos").gameObject;
        }
        else
        {
            mStartPos = transform.Find("StageStartPos").gameObject;
        }

        mPlayerObj = GameObject.Find("Player");
        mPlayer = mPlayerObj.GetComponent<Player>();
        mPlayer.SetResurrectionPos(mStartPos.transform.position);

        //プレイヤー操作可能化
        mPlayer.SetIsControll(true);

        // HP初期化
        mPlayer.Resurrection(isCameraReset);
    }

    private bool mIsLateStart = false;
    /// <summary>
    /// Returns at once after its first full run, so callers can invoke it every frame. The body
    /// caps the frame rate at 60 and always uses the "startPos" child whatever mDebugMode says. It
    /// calls ChildStart last, so subclasses already see mPlayer and mPlayerObj set.
    /// </summary>
    protected void LateStart()
    {
        if(mIsLateStart)
        { return; }

        Application.targetFrameRate = 60;

        //スタート地点を取得
        mStartPos = transform.Find("startPos").gameObject;

        mPlayerObj = GameObject.Find("Player");
        mPlayer = mPlayerObj.GetComponent<Player>();
        mPlayer.SetResurrectionPos(mStartPos.transform.position);

        mIsLateStart = true;
        GameManager.Ins.SetStageNo(mStageNo);

        FadePanel.Ins.FadeOut();
        ChildStart();
    }

    //! リスタート処理
    public void ReStart()
    {
        // Needs mPlayer, which is only set by SetPlayerStartPos or LateStart. Calling ReStart
        // before either of them dereferences null.
        mPlayer.Resurrection(true);

        if (EnemyManager.Ins != null)
        { EnemyManager.Ins.ReStart(); }
    }

    //! ゲームオーバー処理
    public void GameOver()
    {
        IsGameOver = true;
    }

    //! クリア処理
    public void GameClear()
    {
        mIsGameClear = true;
    }
}
