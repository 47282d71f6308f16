using TMPro;
using UnityEngine;

/// <summary>
/// The save slot menu of the title: three slots, delete and return. Confirm on a slot with data
/// loads it, on an empty slot starts a new game there. Delete switches to delete mode, where
/// confirm on a slot empties it.
/// </summary>
public class SaveUITop : MonoBehaviour
{
    public GameObject mCursol;
    public GameObject[] mCursolPosObj;
    public GameObject[] mTextObj;
    public GameObject mBG;

    private int mCurPos;
    private bool mIsOpen;
    private bool mIsDeleteMode;

    private PlayerInputManger mInput;

    private TextMeshProUGUI[] mText;

    //オープン時No入力防止
    private int mFrameCnt;

    // Cursor positions: 0 to 2 are the slots, then delete and return.
    private const int SLOT_NUM = 3;
    private const int DELETE_POS = 3;
    private const int RETURN_POS = 4;

    // system_text rows of the slot labels
    private const int NO_DATA_ROW = 19;
    private const int STAGE_ROW = 20;

    // Title calls Open(false) from its Start, so the labels are taken here.
    private void Awake()
    {
        mText = new TextMeshProUGUI[mTextObj.Length];

        for (int i = 0; i < mTextObj.Length; i++)
        {
            mText[i] = mTextObj[i].GetComponent<TextMeshProUGUI>();
        }
    }

    private void Start()
    {
        // Needs a scene object named "Player" that has a PlayerInputManger.
        mInput = GameObject.Find("Player").GetComponent<PlayerInputManger>();

        //言語データがリロードされた時用のコールバック
        if (TextManager.Ins != null)
        {
            ReloadText();
            TextManager.Ins.SetCallBack(ReloadText);
        }
    }

    /// <summary>
    /// A slot shows "Stage N" for its saved stage, or the no-data text.
    /// </summary>
    public void ReloadText()
    {
        if (TextManager.Ins != null)
        {
            TextManager.Ins.SetFont(mText);

            for (int i = 0; i < SLOT_NUM; i++)
            {
                if (SaveManager.Ins.IsExistSaveInfo(i))
                {
                    mText[i].text = TextManager.Ins.GetWord(STAGE_ROW) + " " + SaveManager.Ins.GetSaveInfo(i).StageNo;
                }
                else
                {
                    mText[i].text = TextManager.Ins.GetWord(NO_DATA_ROW);
                }
            }

            mText[DELETE_POS].text = TextManager.Ins.GetWord((int)TextManager.Type.deleteText);
            mText[RETURN_POS].text = TextManager.Ins.GetWord((int)TextManager.Type.returnText);
        }
    }

    public void Open(bool f)
    {
        mIsOpen = f;
        mIsDeleteMode = false;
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

        if (f)
        {
            ReloadText();
        }

        mFrameCnt = 0;
    }

    private void SelectSlot(int no)
    {
        SaveManager.Ins.SelectSlot(no);

        if (SaveManager.Ins.IsExistCurentSaveInfo())
        {
            // Stage1Manager or Stage2Manager of the saved stage puts the player at the checkpoint.
            GameManager.Ins.SetScneLoadType(GameManager.SceneLoadType.SaveSlotLoadGame);
            GameManager.Ins.SceneFadeChange(GameManager.Ins.GetSceneName(SaveManager.Ins.GetCurrentSaveInfo().StageNo));
        }
        else
        {
            GameManager.Ins.SetScneLoadType(GameManager.SceneLoadType.SaveSlotStartNewGame);
            GameManager.Ins.SceneFadeChange(GameManager.Ins.GetSceneName(1));
        }

        SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_GameStart);
        Open(false);
    }

    private void Update()
    {
        if (mIsOpen == false)
        {
            return;
        }

        mFrameCnt++;

        if (mInput.ButtonDownDown(true))
        {
            SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);               //●SE再生
            mCurPos++;

            if (mCurPos > RETURN_POS)
            {
                mCurPos = 0;
            }
        }

        if (mInput.ButtonDownUp(true))
        {
            SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);               //●SE再生
            mCurPos--;

            if (mCurPos < 0)
            {
                mCurPos = RETURN_POS;
            }
        }

        mCursol.transform.position = mCursolPosObj[mCurPos].transform.position;

        // Same guard as Title: the press that opened the menu does not pick an entry.
        if (mInput.IsButtonDownConfirm(true) && mFrameCnt > 2)
        {
            if (mCurPos < SLOT_NUM)
            {
                if (mIsDeleteMode)
                {
                    SaveManager.Ins.DeleteSaveInfo(mCurPos);
                    mIsDeleteMode = false;
                    ReloadText();
                }
                else
                {
                    SelectSlot(mCurPos);
                }
            }
            else if (mCurPos == DELETE_POS)
            {
                // The cursor goes to the first slot; confirm on delete again leaves delete mode.
                mIsDeleteMode = !mIsDeleteMode;
                if (mIsDeleteMode)
                {
                    mCurPos = 0;
                }
            }
            else if (mCurPos == RETURN_POS)
            {
                Open(false);
                Title.Ins.Open(true);
            }
        }
    }
}
