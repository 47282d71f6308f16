using TMPro;
using UnityEngine;

/// <summary>
/// The in-game menu the Option key opens: options and return to title. The cursor wraps around.
/// PlayerInputManger.OptionMenuSwitch opens and closes it together with the pause.
/// </summary>
public class GameOptionTopMenu : MonoBehaviour
{
    public static GameOptionTopMenu Ins;

    //アセットポジション管理
    public GameObject mCursol;
    public GameObject[] mCursolPosObj;
    public GameObject[] mTextObj;
    public GameObject mBG;

    public OptionManager mOptionManager;

    private int mCurPos;
    private bool mIsOpen;

    private PlayerInputManger mInput;

    public enum State
    {
        Top,
        Option,
    }

    private TextMeshProUGUI[] mText;

    private bool mIsLoad;

    //オープン時No入力防止
    private int mFrameCnt;

    private State mState;

    public State GetState()
    {
        return mState;
    }

    private void Awake()
    {
        Ins = this;
    }

    private void Start()
    {
        mFrameCnt = 0;
        mState = State.Top;
        // Needs a scene object named "Player" that has a PlayerInputManger.
        mInput = GameObject.Find("Player").GetComponent<PlayerInputManger>();
        Open(false);

        // Two labels: options and return to title.
        mText = new TextMeshProUGUI[2];

        for (int i = 0; i < 2; i++)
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

            mText[0].text = TextManager.Ins.GetWord((int)TextManager.Type.option);
            mText[1].text = TextManager.Ins.GetWord((int)TextManager.Type.returnText);
        }
    }

    /// <summary>
    /// Shows or hides the menu. Every call puts the state back to Top, so OptionManager handing
    /// back with Open(true) ends the Option state.
    /// </summary>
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

        mBG.SetActive(f);

        mState = State.Top;
        // Resetting this makes confirm wait a few frames after each open.
        mFrameCnt = 0;
    }

    private void Update()
    {
        // Options are loaded once per scene, on the first Update, as Title does.
        if (mIsLoad == false)
        {
            mOptionManager.Load();
            mIsLoad = true;
        }

        if (mIsOpen == false)
        {
            return;
        }

        mFrameCnt++;

        if (mInput.ButtonDownDown(true))
        {
            SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);               //●SE再生
            mCurPos++;

            if (mCurPos > 1)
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
                mCurPos = 1;
            }
        }

        mCursol.transform.position = mCursolPosObj[mCurPos].transform.position;

        // A confirm press in the first two frames after an open is ignored, as in Title.
        if (mInput.IsButtonDownConfirm(true) && mFrameCnt > 2)
        {
            if (mCurPos == 0)
            {
                Open(false);
                mState = State.Option;
                mOptionManager.Open(true, OptionManager.Mode.Game);
            }
            else if (mCurPos == 1)
            {
                Open(false);
                GameManager.Ins.ReturnTitle();
            }
        }
    }
}
