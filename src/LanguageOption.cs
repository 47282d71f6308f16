using TMPro;
using UnityEngine;

/// <summary>
/// The language menu of the title: Japanese, English, Simplified Chinese and return. Choosing a
/// language reloads every text (TextManager saves the choice); return goes back to the title.
/// </summary>
public class LanguageOption : MonoBehaviour
{
    public GameObject mCursol;
    public GameObject[] mCursolPosObj;
    public GameObject[] mTextObj;
    public GameObject mBG;

    private int mCurPos;
    private bool mIsOpen;

    private PlayerInputManger mInput;

    private TextMeshProUGUI[] mText;

    //オープン時No入力防止
    private int mFrameCnt;

    private const int RETURN_POS = 3;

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

    public void ReloadText()
    {
        if (TextManager.Ins != null)
        {
            TextManager.Ins.SetFont(mText);

            mText[0].text = TextManager.Ins.GetWord((int)TextManager.Type.japanese);
            mText[1].text = TextManager.Ins.GetWord((int)TextManager.Type.english);
            mText[2].text = TextManager.Ins.GetWord((int)TextManager.Type.simpleChinese);
            mText[3].text = TextManager.Ins.GetWord((int)TextManager.Type.returnText);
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
            if (mCurPos == RETURN_POS)
            {
                Open(false);
                Title.Ins.Open(true);
            }
            else
            {
                // Rows 0, 1, 2 are JP, EN, SCN in LanguageType order.
                TextManager.Ins.LoadStart((TextManager.LanguageType)mCurPos);
            }
        }
    }
}
