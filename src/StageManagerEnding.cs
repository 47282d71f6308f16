/*
 * Runs the ending stage. Start forces the canvas on, places and revives the player without a
 * camera reset, closes the player UI and unpauses. Update starts the ending BGM once, after more
 * than 2 seconds, and reopens the player UI whenever it is found closed.
 */
using DG.Tweening;
using UnityEngine;

public class StageManagerEnding : stageManagerBase
{
    public GameObject mCanvas;

    private float bgmCnt = 0;
    private bool isPlay = false;
    void Start()
    {
        if(mCanvas.activeSelf == false)
        {
            mCanvas.SetActive(true);
        }

        SetPlayerStartPos(false);

        ReStart();

        mPlayer.OpenUI(false);
        GameManager.Ins.Pause(false);
    }

    // Update is called once per frame
    void Update()
    {
        bgmCnt += Time.deltaTime;
        if (isPlay == false && bgmCnt > 2)
        {
            bgmCnt = 0;
            SoundManager.Ins.PlayBGM((int)SoundManager.BGMType.Ending);
            isPlay = true;
        }
        if (mPlayer.IsOpenUI() == false)
        {
            mPlayer.OpenUI(true);
        }
    }
}
