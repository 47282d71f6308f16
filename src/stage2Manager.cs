/*
 * The controller for the stages after the first. On start it restarts, puts the player at the
 * saved checkpoint, points the camera at the player and unpauses. Two seconds after the player
 * dies, Update restarts the stage and the boss manager that matches mStageNo 2, 3 or 4.
 */
using UnityEngine;

public class Stage2Manager : stageManagerBase
{


    // Start is called before the first frame update
    protected override void ChildStart()
    {
        CameraTargetPlayer(mStageNo);
        ReStart();
        var save_info = SaveManager.Ins.GetCurrentSaveInfo();
        var cp_num = 0;
        // A save from a different stage falls back to checkpoint 0.
        if(save_info.StageNo == this.mStageNo)
        {
            cp_num = save_info.CheckPoint;
        }
        var pos = mPlayerObj.transform.position;
        var chack_pos = new Vector3(0f, 0f, 0f);
        // With no checkpoints set, the player goes to (0, 0) and keeps its own z.
        if(mChackPoints.Length != 0)
        {
            chack_pos = mChackPoints[cp_num].GetComponent<PlayerReStartPos>().GetPopPos(); ;
        }
        pos = new Vector3(chack_pos.x, chack_pos.y, pos.z);
        mPlayerObj.transform.position = pos;


        CameraTargetPlayer(mStageNo);
        mPlayer.OpenUI(false);
        GameManager.Ins.Pause(false);
    }

    // Update is called once per frame
    void Update()
    {
        LateStart();
        if (this.mPlayer != null)
        {
            if (this.mPlayer.IsDeath())
            {
                this.GameOverSec += Time.deltaTime;
                if(2 <= this.GameOverSec)
                {
                    this.ReStart();
                    this.GameOverSec = 0f;
                    // Stage numbers other than 2 to 4 restart only the stage.
                    if (this.mStageNo == 2)
                    {
                        BossStage2Manager.Ins.ReStart();
                    }
                    else if(this.mStageNo == 3)
                    {
                        BossStage3Manager.Ins.ReStart();
                    }
                    else if(this.mStageNo == 4)
                    {
                        BossStageLastManager.Ins.ReStart();
                    }
                }
            }
        }

    }
}
