/*
 * A rest area. When the player enters, life, skill and heal items are refilled, the prompt icons
 * fade in and mIsShotOver is set. Inside, pressing up in the wait state with the option menu
 * closed toggles the status menu, and closing it that way saves to slot mNo. The return button
 * closes the menu without saving. Leaving resets the state, closes the UI, fades the prompt out
 * and clears mIsShotOver.
 */
using UnityEngine;
using DG.Tweening;

public class restArea : MonoBehaviour
{
    public int mNo;
    enum state
    {
        wait,
        menu,
    }

    state mState;

    public SpriteRenderer mUpIcon;
    public SpriteRenderer mUpKey;


    void OnTriggerEnter2D(Collider2D collision)
    {
        DOTween.Init();
        if (collision.tag == "Player")
        {
            GameManager.Ins.mPlayer.LifeMax();
            GameManager.Ins.mPlayer.mSkill.Max();
            GameManager.Ins.mPlayer.HealItemMax();

            // The icon and key prompts fade to full alpha over 0.3 s.
            DOTween.ToAlpha
            (() => mUpIcon.color,
            a => mUpIcon.color = a,
            1, 0.3f);

            DOTween.ToAlpha
            (() => mUpKey.color,
            a => mUpKey.color = a,
            1, 0.3f);

            GameManager.Ins.mPlayer.mIsShotOver = true;
        }
    }

    void Update()
    {
        if (mState == state.menu)
        {
            if( GameManager.Ins != null )
            {
                // Closing with the return button skips the save that the up-key close performs.
                if (GameManager.Ins.mPlayer.mInput.IsReturnButton(true) )
                {
                    mState = state.wait;
                    GameManager.Ins.mPlayer.OpenUI(false);
                    StatusUIManager.Ins.StatusUpPanelSetAvtive(false);
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player" )
        {
            if( GameManager.Ins.mInput.ButtonDownUp(true) )
            {
                // The menu toggles only while the player is in the wait state.
                if (GameManager.Ins.mPlayer.GetState() == PlayerStateMachine.State.wait)
                {
                    if (!GameOptionTopMenu.Ins.IsOpen() )
                    {
                        SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Confilm);
                        switch (mState)
                        {
                            case state.wait:
                                mState = state.menu;
                                GameManager.Ins.mPlayer.OpenUI(true);
                                StatusUIManager.Ins.StatusUpPanelSetAvtive(true);
                                break;

                            case state.menu:
                                mState = state.wait;
                                GameManager.Ins.mPlayer.OpenUI(false);
                                StatusUIManager.Ins.StatusUpPanelSetAvtive(false);
                                // Saving happens as the menu closes, using this area's mNo as the
                                // slot.
                                SaveManager.Ins.Save(mNo);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The player leaving resets the menu state and prompt.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag != "Player") return;
        mState = state.wait;
        GameManager.Ins.mPlayer.OpenUI(false);
        // The status manager is null-checked here, unlike in the other handlers.
        StatusUIManager.Ins?.StatusUpPanelSetAvtive(false);

        // The prompts fade back to zero alpha over the same 0.3 s.
        DOTween.ToAlpha
                (() => mUpIcon.color,
                a => mUpIcon.color = a,
                0, 0.3f);

                DOTween.ToAlpha
                (() => mUpKey.color,
                a => mUpKey.color = a,
                0, 0.3f);

        GameManager.Ins.mPlayer.mIsShotOver = false;
    }
}
