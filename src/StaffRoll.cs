/*
 * A staff roll that waits for StaffRollEnd and then reacts to the first key press. On that press
 * it fades the BGM, unlocks achievement 4, sets the load type to Fist and fades to stage1. It
 * calls OpenUI(true) on the player at Start and OpenUI(false) in FadeOut.
 */
using DG.Tweening;
using UnityEngine;

public class StaffRoll : MonoBehaviour
{
    RectTransform trans;

    bool is_fade_out = false;
    bool isEnd = false;
    bool isFade = false;

    // Start is called before the first frame update
    void Start()
    {
        trans = this.GetComponent<RectTransform>();
        GameManager.Ins.mPlayer.OpenUI(true);
    }

    // Update is called once per frame
    void Update()
    {
        // isFade makes the key press take effect only once, and presses before StaffRollEnd are
        // ignored.
        if (isEnd && Input.anyKeyDown && !isFade)
        {
            this.FadeOut();
            isFade = true;
        }
    }


    public void StaffRollEnd()
    {
        isEnd = true;
    }

    public void FadeOut()
    {
        SoundManager.Ins.BGMFade();
        GameManager.Ins.UnlockAhivement(4);
        is_fade_out = true;
        GameManager.Ins.SetScneLoadType(GameManager.SceneLoadType.Fist);
        GameManager.Ins.SceneFadeChange("stage1");
        GameManager.Ins.mPlayer.OpenUI(false);
    }
}
