using TMPro;
using UnityEngine;

/// <summary>
/// Boss conversations: lines of TextManager's talk rows shown one at a time in the current font.
/// Confirm goes to the next line. The callers poll the Update/End methods, which return true once
/// the conversation is over (or when none is open); they lock the player's input meanwhile.
/// Rows: Sakura 0-3 (before the stage 1 fight) and 4-7 (after it); Murasaki 8-10 and 11-13.
/// </summary>
public class ConvasetionManager : MonoBehaviour
{
    public static ConvasetionManager Ins;

    public GameObject mWindow;
    public TextMeshProUGUI mText;

    private const int SAKURA_ROW = 0;
    private const int SAKURA_END_ROW = 4;
    private const int SAKURA_LINE_NUM = 4;
    private const int MURASAKI_LINE_NUM = 3;

    private PlayerInputManger mInput;

    private bool mIsOpen;
    private int mStartRow;
    private int mEndRow;
    private int mRow;

    //オープン時No入力防止
    private int mFrameCnt;

    void Awake()
    {
        Ins = this;
        mWindow.SetActive(false);
    }

    void Start()
    {
        // Needs a scene object named "Player" that has a PlayerInputManger.
        mInput = GameObject.Find("Player").GetComponent<PlayerInputManger>();
    }

    private void Open(int row, int lineNum)
    {
        mIsOpen = true;
        mStartRow = row;
        mEndRow = row + lineNum - 1;
        mRow = row;
        mFrameCnt = 0;
        mWindow.SetActive(true);
        ShowText();
    }

    private void Close()
    {
        mIsOpen = false;
        mWindow.SetActive(false);
    }

    private void ShowText()
    {
        mText.font = TextManager.Ins.GetFont();
        mText.text = TextManager.Ins.GetConvesetionText(mRow);
    }

    /// <summary>
    /// Goes to the next line on confirm; true once the last line is passed or when nothing is open.
    /// </summary>
    private bool ConvasetionUpdate()
    {
        if (mIsOpen == false)
        {
            return true;
        }

        mFrameCnt++;

        // As in Title, the press that opened the conversation does not skip the first line.
        if (mFrameCnt > 2 && mInput.IsButtonDownConfirm(true))
        {
            mRow++;
            if (mRow > mEndRow)
            {
                Close();
                return true;
            }
            ShowText();
        }
        return false;
    }

    public void OpenSakura()
    {
        Open(SAKURA_ROW, SAKURA_LINE_NUM);
    }

    public bool Stage1Update()
    {
        return ConvasetionUpdate();
    }

    public void OpenSakuraEnd()
    {
        Open(SAKURA_END_ROW, SAKURA_LINE_NUM);
    }

    public bool Stage1BattaleEnd()
    {
        return ConvasetionUpdate();
    }

    public void OpenMurasaki(int row)
    {
        Open(row, MURASAKI_LINE_NUM);
    }

    public bool Stage4Update()
    {
        return ConvasetionUpdate();
    }

    /// <summary>
    /// Back to the first line of the open conversation, with the input guard reset.
    /// </summary>
    public void Stage4BattaleParamReset()
    {
        mRow = mStartRow;
        mFrameCnt = 0;
        if (mIsOpen)
        {
            ShowText();
        }
    }

    public bool Stage4BattaleEnd()
    {
        return ConvasetionUpdate();
    }
}
