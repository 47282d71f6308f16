/*
 * Base for a three-slot equipment menu. Start takes the first three children of root as slots,
 * highlights slot 0 in red and hides root. Open shows the menu and toggles the game's pause; while
 * it is open, left and right arrows move the red highlight with wraparound. Return calls the
 * virtual Decision and then closes the menu, which resumes the game. GetEmptySlot counts slots
 * whose Image has no sprite. Subclasses override Decision and read mCurSelectNo to act on the
 * chosen slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class equipUIBase : MonoBehaviour
{
    //この画面のルートオブジェクト(UI)
    public GameObject root;
    private enum state
    {
        hide,           //メニューが閉じてる
        open,           //開いてる
    }

    protected GameObject[] mEquipObj;       //装備スロット
    protected int mCurSelectNo;             //選択中
    protected Image[] mImages;              //装備のイメージ
    protected Sprite mBaseSprite;           //普通の装備画像
    state mState;                        //状態遷移用

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        mState = state.hide;
        // Exactly three slots, so root needs at least three children with an Image.
        mImages = new Image[3];

        mEquipObj = new GameObject[3];
        for(int i = 0; i < 3; ++i)
        {
            mEquipObj[i] = root.transform.GetChild(i).gameObject;
            mImages[i] = mEquipObj[i].GetComponent<Image>();
        }

        // Red marks the selection and matches mCurSelectNo's default of 0.
        mImages[0].color = new Color(1.0f, 0.0f, 0.0f);

        //最初はUI非表示
        root.SetActive(false);

        mBaseSprite = Resources.Load<Sprite>("Pref/UI/temp32_32");

    }

    // Update is called once per frame
    void Update()
    {
        if (mState == state.open)
        {
            //左に移動
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                // Example: left from 0 goes to 2, and right from 2 goes to 0.
                if (mCurSelectNo == 0) mCurSelectNo = 2;
                else if (mCurSelectNo == 1) mCurSelectNo = 0;
                else if (mCurSelectNo == 2) mCurSelectNo = 1;

                Select(mCurSelectNo);
            }
            //右へ移動
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (mCurSelectNo == 0) mCurSelectNo = 1;
                else if (mCurSelectNo == 1) mCurSelectNo = 2;
                else if (mCurSelectNo == 2) mCurSelectNo = 0;

                Select(mCurSelectNo);
            }
            //決定
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // Decision runs before Close, so an override still sees the game paused and
                // mCurSelectNo unchanged.
                Decision();
                Close();
            }
        }
    }

    //装備時の動作派生先に記載
    virtual protected void Decision() {
   
    }

    private void Select(int no)
    {
        // All slots go back to white before the chosen one turns red, so only one slot is
        // highlighted.
        for (int i = 0; i < 3; ++i)
        {
            mImages[i].color = new Color(1.0f, 1.0f, 1.0f);
        }
        mImages[no].color = new Color(1.0f, 0.0f, 0.0f);
    }

    public void Open(Vector2 pos)
    {
        // Open toggles pause: if the game is already paused it unpauses, and the menu opens either
        // way.
        if(GameManager.Ins.mIsPause)
        {
            GameManager.Ins.Pause(false);
        }
        else
        {
            GameManager.Ins.Pause(true);
        }
        // mCurSelectNo is not reset, so the menu reopens on the slot last selected.
        mState = state.open;
        root.SetActive(true);

        
    }
    public void Close()
    {
        // Close always calls Resume, whichever branch Open took.
        GameManager.Ins.Resume();
        mState = state.hide;
        root.SetActive(false);

    }

    /// <summary>
    /// 獲得済みの残りスロット数を返す
    /// </summary>
    /// <returns>使える残りスロット数</returns>
    public int GetEmptySlot()
    {
        int nRet = 0;
        for(int i = 0; i < 3; ++i)
        {
            // Reads each slot's Image again here instead of using mImages; both refer to the same
            // components.
            if(mEquipObj[i].GetComponent<Image>().sprite == null)
            {
                nRet++;
            }
        }
        return nRet;
    }
}
