/*
 * Number display built from four child sprite objects, which Awake hides. In GetMoney mode,
 * LateUpdate copies the player's localScale to this object and counts down mHideSec. When the
 * timer runs out, it hides all four sprites and clears the running total. SetUp(val, color) adds
 * to that total, recolours the sprites and restarts a two-second timer, so pickups inside the
 * window add up to one number. Awake needs at least four children.
 */
using UnityEngine;
using DG.Tweening;

public class UIFont : MonoBehaviour
{
    public enum FontMode
    {
        Default,            //通常のダメージのやつ
        GetMoney,           //お金の場合
        UIMoney,            //ゲーム画面上の
        
    }
    /// <summary>
    /// Four slots, filled from children 0 to 3 in Awake.
    /// </summary>
    private GameObject[] mFont = new GameObject[4];
    private SpriteRenderer[] mSpriteList = new SpriteRenderer[4];
    public Vector3 defaultScale = Vector3.zero;
    private float mHideSec;

    //最終的に使われる値
    private float mTempVal;

    private FontMode mMode = FontMode.Default;
    // Start is called before the first frame update
    void Awake()
    {
        for (int i = 0; i < 4; ++i)
        {
            mFont[i] = transform.GetChild(i).gameObject;
            mSpriteList[i] = mFont[i].GetComponent<SpriteRenderer>();
            mFont[i].SetActive(false);
            // lossyScale is the world scale, so the value includes any parent scaling.
            defaultScale = transform.lossyScale;
        }


        mMode = FontMode.Default;
        defaultScale = transform.lossyScale;
    }

    //モードをセット
    public void SetMode(FontMode _mode)
    {
        mMode = _mode;
    }

    private void Start()
    {
     
    }
    void LateUpdate()
    {


        switch (mMode)
        {
            case FontMode.Default:
                break;
            case FontMode.GetMoney:
                //プレイヤーのX方向に合わせる
                Vector2 playerScale = GameManager.Ins.mPlayer.transform.localScale;
                transform.localScale = playerScale;
                mHideSec -= Time.deltaTime;

                //時間経過で非表示にする
                if (mHideSec <= 0.0f)
                {
                    //全て非表示
                    for (int i = 0; i < 4; ++i)
                    {
                        mFont[i].SetActive(false);
                    }
                    mTempVal = 0.0f;
                }
                break;
            default:
                break;
        }
    }

    void FixedUpdate()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// お金特製
    /// </summary>
    /// <param name="val"></param>
    /// <param name="_color"></param>
    public void SetUp(float val,Color _color)
    {
        //非表示になるまでの時間
        mHideSec = 2.0f;
        // Example: SetUp(10) and then SetUp(5) one second later give a total of 15, hidden two
        // seconds after the second call; in Default mode the timer never runs, so the total keeps
        // growing.
        mTempVal += val;
        for (int i = 0; i < 4; ++i)
        {
            mSpriteList[i].color = _color;
        }
        SetUp(mTempVal);
    }

    public void SetUp(float val)
    {
    }
}
