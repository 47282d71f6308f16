/*
 * The stage 1 controller. It chooses how the stage begins from GameManager's scene load type and
 * from whether any of the three save slots has data, then runs a small state machine in Update.
 * Loading a save closes the title, restarts and moves the player to the saved checkpoint. A new
 * game from a slot, or the title with no data, walks the player right until they pass
 * mStartFadeInPosObj. With data, the title opens and the state goes straight to GameStart. Two
 * seconds after the player dies, Update restarts the stage and the boss area.
 */
using UnityEngine;

public class Stage1Manager : stageManagerBase
{
    public GameObject CanvasTitle;
    public GameObject Canvas;

    public GameObject mStartFadeInPosObj;

    public BossAreaManager mBossAreaManager;

    // ステートの定義
    public enum State
    {
        /// <summary>
        /// In FistWakeUp, Update waits for the title to reach SaveSlot before walking the player
        /// in. In SavaSlotNewGame the walk starts at once. GameStart and Playering have no case in
        /// Update.
        /// </summary>
        FistWakeUp,
        SavaSlotNewGame,
        GameStart,
        Playering,
    }
    public State mState = State.FistWakeUp;

    private void Awake()
    {
        if (CanvasTitle != null)
        {
            CanvasTitle.SetActive(true);
        }
        if (Canvas != null)
        {
            Canvas.SetActive(true);
        }

        // mDebugMode is forced to false for this stage.
        mDebugMode = false;
    }

    private void Start()
    {

    }

    protected override void ChildStart()
    {
        bool is_data = false;
        // Slots 0 to 2 are checked only for the presence of their key. is_data then chooses
        // between the tutorial title and the normal title.
        for (int i = 0; i < 3; i++)
        {
            if (ES3.KeyExists(GetSlotStr(i)))
            {
                is_data = true;
                break;
            }
        }

        if (GameManager.Ins.GetScneLoadType() == GameManager.SceneLoadType.SaveSlotLoadGame)
        {
            Title.Ins.Close();
            

            CameraTargetPlayer(mStageNo);
            ReStart();
            // The saved checkpoint number indexes mChackPoints directly, so it must be within the
            // array.
            var cp_num = SaveManager.Ins.GetCurrentSaveInfo().CheckPoint;
            var pos = mPlayerObj.transform.position;
            var chack_pos = mChackPoints[cp_num].GetComponent<PlayerReStartPos>().GetPopPos(); ;
            // The x and y come from the checkpoint, and the player keeps its current z.
            pos = new Vector3(chack_pos.x, chack_pos.y, pos.z);
            mPlayerObj.transform.position = pos;


            CameraTargetPlayer(mStageNo);
            Title.Ins.Close();
            mPlayer.OpenUI(false);
            GameManager.Ins.Pause(false);

        }
        else
        {
            SetPlayerStartPos(false);

            if (GameManager.Ins.GetScneLoadType() == GameManager.SceneLoadType.SaveSlotStartNewGame)
            {
                Title.Ins.Close();

                mState = State.SavaSlotNewGame;

                GameManager.Ins.Pause(false);

            }
            else
            {


                // With no save data, the title starts in tutorial mode and the state is
                // FistWakeUp. With data, the tutorial is off and the state is GameStart.
                if (is_data == false)
                {
                    if (Title.Ins != null)
                    {
                        Title.Ins.Open(true);
                        Title.Ins.SetTutoMode(true);
                    }

                    mPlayer.OpenUI(true);
                    mState = State.FistWakeUp;
                    CanvasRoot.Ins?.SetVisibleUI(false);
                }
                else
                {
                    if (Title.Ins != null)
                    {
                        Title.Ins.Open(true);
                        Title.Ins.SetTutoMode(false);
                    }

                    mPlayer.OpenUI(true);
                    mState = State.GameStart;
                    CanvasRoot.Ins?.SetVisibleUI(false);


                }
            }
        }



    }

    void PlayerIn()
    {
        mPlayer.OpenUI(true);

        Vector2 start_Pos = mStartFadeInPosObj.transform.position;
        Vector2 player_Pos = mPlayer.transform.position;

        // Each call feeds rightward input and flips the x scale to -1 to set the facing. This
        // repeats every frame until the player passes the start marker.
        mPlayer.mMove.SetDirectionalInput(new Vector2(1f, 0f));
        mPlayer.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

        // Passing the marker's x hands the camera to the player and switches to GameStart, ending
        // the walk-in. For example, with the marker at x 0, a player at -3 keeps walking until x >
        // 0.
        if (player_Pos.x > start_Pos.x)
        {
            CameraTargetPlayer(mStageNo);
            mPlayer.OpenUI(false);
            mState = State.GameStart;
        }
    }

    // Update is called once per frame
    void Update()
    {
        LateStart();

        switch (mState)
        {
            case State.FistWakeUp:

                if (Title.Ins.GetState() == Title.State.SaveSlot)
                {
                    PlayerIn();
                }

                break;
            case State.SavaSlotNewGame:

                PlayerIn();

                break;
        }

        if (this.mPlayer != null)
        {
            // GameOverSec accumulates while the player is dead. At 2 seconds the stage and the
            // boss area restart and the counter resets.
            if (this.mPlayer.IsDeath())
            {
                this.GameOverSec += Time.deltaTime;
                if(2 <= this.GameOverSec)
                {
                    this.ReStart();

                    if (this.mBossAreaManager != null)
                    {
                        this.mBossAreaManager.ReStart();
                    }
                    this.GameOverSec = 0f;
                }
            }
        }
    }
}
