/*
 * Upgrade menu that shows one panel per ZizouPanel entry in a horizontal row and lets the player
 * buy levels with money. Awake publishes the singleton, loads the panel prefab and each entry's
 * first sprite, and finds the level labels. Start spawns the panels under UIRoot, sizes them by
 * distance from the selection, and hides everything. While the money display is active, Update
 * moves the selection, slides and rescales the row, and on Attack charges CurVal to raise the
 * selected entry's level.
 */
using UnityEngine;
using DG.Tweening;

public class SkilZizouDB : MonoBehaviour
{
    public static SkilZizouDB Ins;

    public enum PanelType
    {
        life = 0,
        atk,
        enemy_money,
        box_money,

        max
    }

    /// <summary>
    /// val is the base price and CurVal the current price. After each purchase, CurVal becomes val
    /// * (level + 1): for example 30 at level 1, then 90 at level 2.
    /// </summary>
    public class ZizouPanel 
    {
        public int no;
        public PanelType type;
        public int textID;
        public string texName;
        public int val;
        public int CurVal;
        public bool IsUnlock;
        public int level;
        public int maxLevel;
        public Sprite[] spriteSouce;

        public ZizouPanel(int _no,int _textID, string _texName,int _val,bool _isUnlock,int _level,int _maxLevel, PanelType _type) 
        {
            no = _no;     
            textID = _textID;
            texName = _texName;       
            val = _val;            
            CurVal = val;
            IsUnlock = _isUnlock;  
            level = _level;        
            maxLevel = _maxLevel;  
            type = _type;
        }

        public void Reset()
        {
            level = 1;
            CurVal = val;
        }
    }

    [System.NonSerialized]
    public GameObject panelPref;
    public GameObject mUIMoneyObj;
    UIFont mUIMoney;

    /// <summary>
    /// Being public, this can be changed in the Inspector. The loops in Awake, Start, Update and
    /// setActive index the three-entry table and the three named labels with it.
    /// </summary>
    public int PANEL_NUM = 3;
    public ZizouPanel[] mZizouInfo = new ZizouPanel[] 
    {
                      // no,text   text,   val,isUnlock,level,maxlevel,type
        new ZizouPanel(   0,0,"skil_life" ,30,false,   1,   99,PanelType.life),
        new ZizouPanel(   0,0,"skil_pow"  ,50,false,   1,   99,PanelType.atk),
        new ZizouPanel(   0,0,"skil_trejureCoin"  ,70,false,   1,   99,PanelType.box_money),
    };
    GameObject[] mUIObj;
    GameObject[] mUITextObj;
    GameObject mUIRoot;
    int mSelectCurNo = 0;
    float mUILerpTime;
    const float UI_MOVE_TIME = 0.3f;
    GameObject PowerTextObj;
    private void Awake()
    {
        Ins = this;
        mUIRoot = transform.Find("UIRoot").gameObject;
        panelPref = Resources.Load("Pref/zizou/zizouPanel") as GameObject;
        //spriteSouce
        for(int i = 0;i<PANEL_NUM;i++ ) 
        {
            // Only slot 0 of each per-level sprite array is loaded, and the panels display that
            // sprite.
            mZizouInfo[i].spriteSouce = new Sprite[mZizouInfo[i].maxLevel];
            mZizouInfo[i].spriteSouce[0] = Resources.Load<Sprite>("Pref/zizou/" + mZizouInfo[i].texName);
        }
        mUIMoney = mUIMoneyObj.transform.Find("ZizoulMoneyFont").GetComponent<UIFont>();
        mUIObj = new GameObject[PANEL_NUM];
        mUITextObj = new GameObject[PANEL_NUM];
        // Labels are found by scene object name, so these objects must exist, in the table's order
        // of life, atk and box_money.
        mUITextObj[0] = GameObject.Find("LifeupLevel");
        mUITextObj[1] = GameObject.Find("PowupLevel");
        mUITextObj[2] = GameObject.Find("MoneyupLevel");
    }
    // Use this for initialization
    void Start ()
    {
        for(int i =0;i<PANEL_NUM;i++ ) 
        {
            Vector2 pos = transform.position;
            pos.x += 0.7f* i;
            mUIObj[i] = Util.Instans(panelPref, pos);
            mUIObj[i].transform.SetParent(mUIRoot.transform);
            mUIObj[i].GetComponent<SpriteRenderer>().sprite = mZizouInfo[i].spriteSouce[0];
            mUIObj[i].SetActive(false);

            // The selected panel gets scale 2.0, its neighbours 1.5 and panels two away 1.0. The
            // initial 1.5 covers any larger distance.
            float scale = 1.5f;
            int distance = Mathf.Abs(mSelectCurNo - i);
            if (distance == 0)
                scale = 2.0f;
            if (distance == 1)
                scale = 1.5f;
            if (distance == 2)
                scale = 1.0f;
            mUIObj[i].transform.localScale = new Vector2(scale, scale);
            mUITextObj[i].GetComponent<UIFont>().SetUp(mZizouInfo[i].level);
            mUITextObj[i].SetActive(false);
        }
        mUIMoneyObj.SetActive(false);

        targetPos = mUIRoot.transform.position;
    }
    Vector2 targetPos;

    // Update is called once per frame
    void Update ()
    {
        // The menu reads no input while it is hidden.
        if (!mUIMoneyObj.activeSelf) return;
        PlayerInputManger input = GameManager.Ins.mInput;


        // IsMoveEnd returns true only once mUILerpTime reaches UI_MOVE_TIME, so input is ignored
        // while the row is still sliding.
        if(input.ButtonDownLeft(true) && IsMoveEnd()) 
        {
            mUILerpTime = 0;
            Vector2 pos = mUIRoot.transform.position;
            // Moving left slides the row right by one 0.8 step. Wrapping from the first panel to
            // the last slides it left by two steps, the span of a three-panel row.
            if (mSelectCurNo != 0)
            {
                mSelectCurNo--;
                pos.x += 0.8f;
            }
            else 
            {
                mSelectCurNo = PANEL_NUM-1;
                pos.x -= 0.8f*2;
            }

            targetPos = pos;
        }
        if (input.ButtonDownRight(true) && IsMoveEnd())
        {
            mUILerpTime = 0;
            Vector2 pos = mUIRoot.transform.position;
            if (mSelectCurNo != PANEL_NUM-1)
            {
                mSelectCurNo++;
                pos.x -= 0.8f;
            }
            else 
            {
                mSelectCurNo = 0;
                pos.x += 0.8f*2;
            }

            targetPos = pos;
        }



        // mUILerpTime reaches 1 after 0.5 s, at which point Lerp snaps to the target; IsMoveEnd
        // unlocks at 0.3, after 0.15 s.
        mUILerpTime += Time.deltaTime * 2;
        Vector2 sPos = mUIRoot.transform.position;
        // Lerp starts from the current position each frame while t grows, so the row eases out
        // instead of moving at constant speed.
        sPos.x = Mathf.Lerp(sPos.x, targetPos.x, mUILerpTime);
        mUIRoot.transform.position = sPos;

        for (int i = 0; i < PANEL_NUM; i++)
        {
            // Same distance-to-scale rule as Start, but eased from the panel's current scale by
            // mUILerpTime.
            float scale = 1.5f;
            int distance = Mathf.Abs(mSelectCurNo - i);
            if (distance == 0)
                scale = 2.0f;
            if (distance == 1)
                scale = 1.5f;
            if (distance == 2)
                scale = 1.0f;
            float tegScale = Mathf.Lerp(mUIObj[i].transform.localScale.x, scale, mUILerpTime);

            mUIObj[i].transform.localScale = new Vector2(tegScale, tegScale);

            Vector2 posText = mUIObj[i].transform.position;
            // Each level label follows its panel, placed 0.12 units above it at 80% of the panel's
            // scale.
            posText.y += 0.12f;
            mUITextObj[i].transform.position = posText;
            mUITextObj[i].transform.localScale = mUIObj[i].transform.localScale*0.8f;
        }

        if (Input.GetButtonDown("Attack") && IsMoveEnd())
        {
            Player player = GameManager.Ins.mPlayer;
            int price = mZizouInfo[mSelectCurNo].CurVal;
            // Money is deducted only later, after the level check passes.
            var canPay =  player.GetParam().IsUseMoney(price);

            if (canPay && price != 0) 
            {
                // Buying is allowed only while level differs from maxLevel - 1, so with maxLevel
                // 99 the level stops at 98. At that point an affordable press does nothing and
                // plays no shake.
                if(mZizouInfo[mSelectCurNo].level != mZizouInfo[mSelectCurNo].maxLevel - 1) 
                {
                    mZizouInfo[mSelectCurNo].level++;
                    mZizouInfo[mSelectCurNo].CurVal = mZizouInfo[mSelectCurNo].val * (mZizouInfo[mSelectCurNo].level + 1);
                    mUITextObj[mSelectCurNo].GetComponent<UIFont>().SetUp(mZizouInfo[mSelectCurNo].level);

                    player.GetParam().SubMoney(price);

                    switch (mZizouInfo[mSelectCurNo].type)
                    {
                        case PanelType.life:
                            break;
                        case PanelType.atk:
                            break;
                        case PanelType.enemy_money:
                            break;
                        case PanelType.box_money:
                            break;
                    }
                }
            }
            else 
            {
                // An unaffordable or zero price shakes the selected panel for 0.2 s instead of
                // buying.
                mUIObj[mSelectCurNo].transform.gameObject.transform.DOShakePosition(0.2f, 0.07f, 30, 90, false, true);
            }
        }

        mUIMoney.SetUp(mZizouInfo[mSelectCurNo].CurVal);
    }

    public void Save() 
    {


    }
    public void Load() 
    {

    }

    /// <summary>
    /// Also toggles the money display, whose active state gates all of Update's input handling.
    /// </summary>
    public void setActive(bool f) 
    {
        for(int i = 0;i< PANEL_NUM;i++ ) 
        {
            mUIObj[i].SetActive(f);
            mUIMoneyObj.SetActive(f);
            mUITextObj[i].SetActive(f);
        }
    }

    public ZizouPanel GetZizouPanel(int no) 
    {
        return mZizouInfo[no];
    }

    void SkillType(PanelType _type,int level) 
    {


        switch (_type)
        {
            case PanelType.life:
                break;
            case PanelType.atk:
                break;
            case PanelType.enemy_money:
                break;
            case PanelType.box_money:
                break;
        }
    }

    public void ZizouUIActive(bool f)
    {
        setActive(f);
        // StatusUIManager receives the opposite of f: showing this menu passes false, and hiding
        // it passes true.
        var value = f == true ? 0 : 1;
        StatusUIManager.Ins.ZizouUI(value == 0?false:true);
    }

    bool IsMoveEnd()
    {
        if (mUILerpTime < UI_MOVE_TIME)
            return false;
        return true;
    }

    /// <summary>
    /// Restores each entry to level 1 and its base price and refreshes the labels. Call this only
    /// after Awake, since it uses the label objects found there.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < PANEL_NUM; i++)
        {
            mZizouInfo[i].Reset();
            mUITextObj[i].GetComponent<UIFont>().SetUp(mZizouInfo[i].level);
        }
    }
}
