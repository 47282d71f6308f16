/*
 * Runs an options screen with a cursor over anchor positions. Up and down move the cursor with
 * wraparound, and left and right change BGM volume on position 0 or SE volume on position 1.
 * Confirm on positions 2 to 6 selects resolution index 0 to 4, and confirm on position 7 or the
 * dash button closes the screen. Closing reopens the menu recorded by Open's Mode, which is
 * Title.Ins or GameOptionTopMenu.Ins. Update does nothing while the screen is closed and reads
 * input through the PlayerInputManger found on "Player" in Start.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class OptionManager : MonoBehaviour
{
    public enum Mode
    {
        Title,
        Game
    }

    public GameObject mCursol;
    public GameObject mRetrunObj;
    public GameObject mBG;
    /// <summary>
    /// The anchor index equals mCurrentPos, and the array length sets the wrap range used in
    /// Update.
    /// </summary>
    public GameObject[] mCursolPos;
    public GameObject[] mObjs;
    private int mCurrentPos;
    private bool mIsOpen;
    private PlayerInputManger mInput;
    public TextMeshProUGUI[] mText;

    public GameObject mSoundOptionObj;
    public GameObject mResolutionOptionObj;

    public SoundOption mSoundOption;
    public ResolutionOption mResolutionOption;

    private Mode mMode;
    /// <summary>
    /// Counts frames since Open; confirm on positions 2 and above is ignored until this reaches 2.
    /// </summary>
    private int mFrameCnt;
    /// <summary>
    /// The mode is stored so that a later close through Open(false, mMode) keeps the same return
    /// target.
    /// </summary>
    public void Open(bool f,Mode mode)
    {
        mIsOpen = f;

        mSoundOptionObj.SetActive(f);
        mResolutionOptionObj.SetActive(f);
        mResolutionOption.Open(f);
        
        //位置をリセット
        mCurrentPos = 0;

        // The cursor transform is not moved here; the next Update while open snaps it to
        // mCursolPos[0].
        mCursol.SetActive(f);
        mSoundOption.Open(f);

        mRetrunObj.SetActive(f);
        mBG.SetActive(f);

        foreach(var obj in mObjs)
        {
            obj.SetActive(f);
        }
        mFrameCnt = 0;
        mMode = mode;
    }
    public void SetUp()
    {
        mSoundOption.SetUp();
    }

    // Start is called before the first frame update
    void Start()
    {

        // Needs an active object named "Player" with a PlayerInputManger, otherwise Find returns
        // null and GetComponent throws.
        mInput = GameObject.Find("Player").GetComponent<PlayerInputManger>();
        mCursol.transform.position = mCursolPos[0].transform.position;
        // The screen starts closed, with Title as the return target until a caller opens it with
        // another mode.
        Open(false,Mode.Title);
        //デフォルトでオプション画面を開いた場合
        //フォントを読んでいない可能性もあるので　
        if (TextManager.Ins != null)
        {
            // The callback lets TextManager refresh the return label after it changes font or
            // words.
            TextManager.Ins.SetCallBack(ReloadText);
        }

        mResolutionOption.SetUp();
    }
    public void Load()
    {
        mSoundOption.Load();
        mResolutionOption.Load();
    }
   

    public void ReloadText()
    {
        // Only the first entry of mText is relabelled, with the returnText word.
        mText[0].font = TextManager.Ins.GetFont();
        mText[0].text = TextManager.Ins.GetWord((int)TextManager.Type.returnText);
    }

    private void UIReturn()
    {
        //モードでどっちに返すかを決める
        if(mMode == Mode.Title)
        {
            Title.Ins.Open(true);
        }
        else if(mMode == Mode.Game)
        {
            GameOptionTopMenu.Ins.Open(true);
        }
        Open(false,mMode);
        mFrameCnt = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // While closed, no input is read and the frame counter stays still.
        if (mIsOpen == false) return;
        mFrameCnt += 1;

        if (mInput.ButtonDownDown(true))
        {
            SoundManager.Ins.SePlayOneShot(SoundManager.SE_Type.UI_Select);

            mCurrentPos++;
            // Example with 8 anchors: down at 7 wraps to 0, and up at 0 wraps to 7.
            if (mCurrentPos >= mCursolPos.Length)
            {
                mCurrentPos = 0;
            }
        }
        if (mInput.ButtonDownUp(true))
        {
            SoundManager.Ins.SePlayOneShot(SoundManager.SE_Type.UI_Select);

            mCurrentPos--;
            if (mCurrentPos < 0)
            {
                mCurrentPos = mCursolPos.Length - 1;
            }
        }
        // The cursor is placed after both moves, so it shows the final index for this frame.
        mCursol.transform.position = mCursolPos[mCurrentPos].transform.position;
        if (mInput.ButtonDownRight(true))
        {
            SoundManager.Ins.SePlayOneShot(SoundManager.SE_Type.UI_Select);

            // The select sound plays on any position, but the value changes only on positions 0
            // (BGM) and 1 (SE).
            if (mCurrentPos == 0)
            {
                mSoundOption.ChangeBGMVolume(true);
            }
            else if (mCurrentPos == 1)
            {

                mSoundOption.ChangeSEVolume(true);
            }

        }
        if (mInput.ButtonDownLeft(true))
        {
            SoundManager.Ins.SePlayOneShot(SoundManager.SE_Type.UI_Select);

            if (mCurrentPos == 0)
            {
                mSoundOption.ChangeBGMVolume(false);
            }
            else if (mCurrentPos == 1)
            {
                mSoundOption.ChangeSEVolume(false);
            }
        }
        // Dash returns from any position without waiting for the frame counter.
        if (mInput.IsButtonDownDash(true))
        {
            SoundManager.Ins.SePlayOneShot(SoundManager.SE_Type.UI_Confilm);

            // UIReturn calls Open(false), which resets mCurrentPos to 0, so the checks below do
            // nothing for the rest of this frame.
            UIReturn();
        }
        if (mCurrentPos >= 2)
        {
           
            //ここに入ることで開いた瞬間のButtonDownが無効化される
            if (mFrameCnt < 2)
            {
                // Example: Open sets the counter to 0, the first Update raises it to 1 and returns
                // here, and confirm is accepted from the second frame on.
                Debug.Log("mFrameCnt:" + mFrameCnt);
                Debug.Log("return");
                return;
            }
            if (mInput.IsButtonDownConfirm(true))
            {
                Debug.Log("OptionManagerConfilm");
                //解像度の場合
                if (mCurrentPos == 2)
                {
                    // Positions 2 to 6 map to resolution index mCurrentPos minus 2.
                    mResolutionOption.Select(0);
                }
                else if (mCurrentPos == 3)
                {
                    mResolutionOption.Select(1);
                }
                else if (mCurrentPos == 4)
                {
                    mResolutionOption.Select(2);
                }
                else if (mCurrentPos == 5)
                {
                    mResolutionOption.Select(3);
                }
                else if (mCurrentPos == 6)
                {
                    mResolutionOption.Select(4);
                }
                // Position 7 is the on-screen return entry and uses the same mode branch as
                // UIReturn, but plays no confirm sound here.
                if (mCurrentPos == 7)
                {
                    //ここでも分岐させる
                    if (mMode == Mode.Title)
                    {
                        Title.Ins.Open(true);
                    }
                    else if (mMode == Mode.Game)
                    {
                        GameOptionTopMenu.Ins.Open(true);
                    }
                    Open(false, mMode);
                }
            }
           
        }


    }
}
