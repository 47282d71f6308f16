/*
 * Runs the title menu: a cursor steps through four entries (start, options, language, quit) and is
 * driven by the player's input component. Start hides the menu and its save-slot and language
 * sub-menus, caches the four labels and fills them from TextManager. It also registers ReloadText,
 * so a language change relabels the entries. Until Open(true) is called, Update does only a
 * one-time OptionManager load. While the menu is open, Update starts the opening BGM once the
 * fade-out ends, moves and wraps the cursor, and on confirm closes the menu, opens a sub-menu and
 * records the chosen State.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    public static Title Ins; 

    //アセットポジション管理
    public GameObject mCursol;
    public GameObject[] mCursolPosObj;
    public GameObject[] mTextObj;
    public GameObject mBG;

    public OptionManager mOptionManager;

    private int mCurPos;
    private bool mIsOpen;

    private PlayerInputManger mInput;

    public SaveUITop mSaveMenu;
    public LanguageOption mLanguageOption; 


    public enum State
    {
        TitleTop,
        SaveSlot,
        Option,
        Language,
     }

    private TextMeshProUGUI[] mText;

    private bool mIsLoad;

    private bool mIsBGMPlay;

    //オープン時No入力防止
    private int mFrameCnt;

    private bool mIsTutoMode;

    public void SetTutoMode(bool f)
    {
        mIsTutoMode = f; 
    }

    private bool mIsPlayTitleBGM;

    private State mState;

    public State GetState()
    {
        return mState; 
    }

    private void Start()
    {
        mFrameCnt = 0; 
        // A second instance skips all of the setup below, so its fields stay unset.
        if (Ins == null)
        {
            Ins = this;
        }
        else
        {
            Debug.Log("aaaaaaa"); 
            return; 
        }

        mState = State.TitleTop; 
        mInput = GameObject.Find("Player").GetComponent<PlayerInputManger>();
        mSaveMenu.Open(false);
        mLanguageOption.Open(false); 
        Open(false); 

        // The label count is fixed at four, one per menu entry, so mTextObj needs at least four
        // elements.
        mText = new TextMeshProUGUI[4];

        for (int i = 0; i < 4; i++)
        {
            mText[i] = mTextObj[i].GetComponent<TextMeshProUGUI>();
        }

        //言語データがリロードされた時用のコールバック
        if (TextManager.Ins != null)
        {
            ReloadText();
            TextManager.Ins.SetCallBack(ReloadText);

        }
    }
    
    public bool IsOpen()
    {
        return mIsOpen; 
    }


    public void ReloadText()
    {
        if (TextManager.Ins != null)
        {
            TextManager.Ins.SetFont(mText);

            // Rows 0 to 2 of the system text CSV label the first three entries, and the quit label
            // comes from row 18.
            for (int i = 0; i < 3; i++)
            {
                mText[i].text = TextManager.Ins.GetWord(i);
            }

            mText[3].text = TextManager.Ins.GetWord(18);
        }
    }

    public void Close()
    {
        mIsOpen = false;
        Open(false);

        if (mBG != null)
        {
            mBG.SetActive(false);
        }
    }

    public void Open(bool f)
    {
        mIsOpen = f;
        mCursol.SetActive(f);

        foreach (var item in mCursolPosObj)
        {
            item.SetActive(f);
        }
        for (int i = 0; i < mTextObj.Length; i++)
        {
            mTextObj[i].SetActive(f);
        }

        if (mBG != null)
        {
            mBG.SetActive(f);
        }

        mFrameCnt = 0; 
    }

    private void Update()
    {
        // OptionManager.Load runs once, on the first Update, even while the menu is hidden.
        if (mIsLoad == false)
        {
            mOptionManager.Load();
            mIsLoad = true;
        }

        if (mIsOpen == false)
        {
            return; 
        }

        if (mIsBGMPlay == false)
        {
            if (FadePanel.Ins != null)
            {
                if (FadePanel.Ins.IsFadeOutEnd() == true)
                {
                    if (SoundManager.Ins != null)
                    {
                        SoundManager.Ins.PlayBGM((int)SoundManager.BGMType.Op); 
                        mIsBGMPlay = true; 
                    }
                }
            }
        }

        mFrameCnt++;

        if (mInput.ButtonDownDown(true))
        {
            SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);               //●SE再生
            // The cursor range is 0 to 3 and it wraps: down from 3 gives 0, and up from 0 gives 3.
            mCurPos++;

            if(mCurPos > 3)
            {
                mCurPos = 0; 
            }
        }

        if (mInput.ButtonDownUp(true))
        {
            SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);               //●SE再生
            mCurPos--;

            if(mCurPos < 0)
            {
                mCurPos = 3; 
            }
        }

        mCursol.transform.position = mCursolPosObj[mCurPos].transform.position; 

        // Open sets the count to 0, and each open Update raises it to 1, 2, then 3, so the third
        // Update after opening is the first one that accepts confirm.
        if (mInput.IsButtonDownConfirm(true) && mFrameCnt > 2)
        {
            if(mCurPos == 0)
            {
                // In tutorial mode no save menu opens; the menu just closes with the start sound,
                // but the state still becomes SaveSlot.
                if (mIsTutoMode == true)
                {
                    Open(false);
                    SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_GameStart);
                }
                else
                {
                    Open(false);
                    mSaveMenu.Open(true);
                }

                mState = State.SaveSlot;
            }
            else if (mCurPos == 1)
            {
                mState = State.Option;
                Open(false);
                mOptionManager.Open(true, OptionManager.Mode.Title);
            }
            else if(mCurPos == 2)
            {
                mState = State.Language;
                Open(false);
                mLanguageOption.Open(true); 
            }
            else if(mCurPos == 3)
            {
                // Application.Quit has no effect when running inside the Unity editor.
                Application.Quit();
            }
        }
    }
}
