/*
 * Holds the in-game HUD and forwards values to its widgets: player HP blocks, skill gauge, boss HP
 * bar and icon, two money labels, the held-item icon and count, a shop panel and a status-up
 * panel. Awake stores the instance in the static Ins, sizes the canvas to the screen and finds
 * every widget by object name or child index, so the hierarchy must match before other scripts
 * call in. mIsSetItem tracks whether an item is held. SetIcon(item, num) sets it, UseItem clears
 * it when the count reaches zero, and Reset clears it outright. IsBuyType allows buying an item
 * only while it is false.
 */
using UnityEngine;
using UnityEngine.UI;

//ステータスUIクラス管理
public class StatusUIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can use it from their Start; if several instances exist,
    /// the last Awake wins.
    /// </summary>
    public static StatusUIManager Ins;

    private PlayerHP mBossHP;               //ボス体力

    PlayerHPBlock mHpBlock;

    UIValueSlider mSpSlider;
    commonText mMoneyFont;
    commonText mPlayerHeadMoneyFont;
    //体力表示
    public GameObject mHPBarObj;
    //スキルバー表示
    public GameObject mSkillBarObj; 
    GameObject mItemIconFrame;
    GameObject mItemIcon;           //表示しているアイコン
    GameObject mBossIcon;           //ボス専用アイコン
    Text mItemIconNumber;           //表示しているアイコンの数
    GameObject PauseUI;

    private bool mIsSetItem;

    public GameObject mShopPanelObj;

    GameObject mControllInfo;
    public GameObject GetControllInfo()
    {
        return mControllInfo;
    }

    Text mAtkBtn;
    Text mDashBtn;
    Text mJumpBtn;
    Text mGrabBtn;
    Text mSummonBtn;
    Text mItemBtn;
    Text mStartBtn;

    public GameObject mStatusUpPanel;
    void Awake()
    {
        Ins = this;

        var canvasRect = GetComponent<RectTransform>();
        // Matches the canvas rect to the screen pixel size once; later resolution changes are not
        // followed here.
        canvasRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width);
        canvasRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height);
        // Needs active objects named "coinText" and "PlayerHeadCoin" with commonText, otherwise
        // Find returns null and GetComponent throws.
        mMoneyFont = GameObject.Find("coinText").GetComponent<commonText>();
        mMoneyFont.Init(commonText.MODE.UImoney);

        mPlayerHeadMoneyFont = GameObject.Find("PlayerHeadCoin").GetComponent<commonText>();
        mPlayerHeadMoneyFont.Init(commonText.MODE.PlayerMoney);

        GameObject header = transform.Find("header").gameObject;
        mHpBlock = mHPBarObj.GetComponent<PlayerHPBlock>();
        mSpSlider = mSkillBarObj.GetComponent<UIValueSlider>();
        mBossIcon = transform.Find("UI_BossHPBar").transform.Find("BossIcon").gameObject;
        mBossIcon.GetComponent<BossHpIcon>().SetUp();

        mBossHP = transform.Find("UI_BossHPBar").gameObject.GetComponent<PlayerHP>();
        // The boss bar stays hidden until BossHPSetVisible(true, ...) is called.
        mBossHP.gameObject.SetActive(false);

        GameObject itemFrame = header.transform.Find("UI_attackitemFlame").gameObject;
        // Child 1 of the item frame is the icon and child 0 is the count label; swapping them in
        // the hierarchy breaks both.
        mItemIcon = itemFrame.transform.GetChild(1).gameObject;
        mItemIconNumber = itemFrame.transform.GetChild(0).gameObject.GetComponent<Text>();

        mItemIcon.SetActive(false);

        // Setup runs while the panel is still active, and the panel then stays hidden until
        // StatusUpPanelSetAvtive(true).
        mStatusUpPanel.GetComponent<StatuUpManager>().Setup();
        mStatusUpPanel.SetActive(false);
    }

    /// <summary>
    /// HPバーの初期化
    /// </summary>
    /// <param name="life">HP最大値</param>
    /// <param name="sp">SPバーゲージの初期値</param>
    public void Init(int life, float sp)
    {
        mHpBlock.SetMaxHP(life);
        mSpSlider.SetValue(sp);
    }



    /// <summary>
    /// プレイヤーHPの最大値をセット
    /// </summary>
    /// <param name="val">最大HP</param>
    public void SetMaxHP(int val)
    {
        mHpBlock.SetMaxHP(val);
    }

    /// <summary>
    /// プレイヤーHPバーの値を設定
    /// </summary>
    /// <param name="val">設定したい体力値</param>
    public void SetHP(int val)
    {
        mHpBlock.SetHP(val);
    }
    //体力少し回復
    public bool AddHP()
    {
        return mHpBlock.AddHP();
    }

    /// <summary>
    /// スキル最大値の設定
    /// </summary>
    /// <param name="val">スキルゲージ最大値</param>
    /// <param name="level">レベル</param>
    public void SetSkillMaxVal(float val,int level)
    {
        mSpSlider.SetMaxValue(val,level);
    }
    /// <summary>
    /// スキル値の設定
    /// </summary>
    /// <param name="val">スキルゲージの値</param>
    public void SetSkillVal(float val)
    {
        mSpSlider.SetValue(val);
    }

    public bool IsAddSP()
    {
        return mSpSlider.IsAdd();
    }



    /// <summary>
    /// ボスHP最大値をセットする
    /// </summary>
    /// <param name="val">最大値</param>
    public void SetBossMaxHP(float val)
    {

        mBossHP.SetMaxHP(val);
    }

    /// <summary>
    ///ボスHP処理
    /// </summary>
    /// <param name="val">現在の値</param>
    public void SetBossHP(float val)
    {
        //体力値をin
        mBossHP.SetHP(val);
    }
    public void BossHPSetVisible(bool f, BossHpIcon.Stage _stage)
    {
        mBossHP.gameObject.SetActive(f);
        mBossIcon.GetComponent<BossHpIcon>().SetIcon(_stage);
    }

    public void SetMoney(int _val)
    {
        if (mMoneyFont != null)
            mMoneyFont.SetMoney(_val);
    }
    public void SetPlayerHeadMoneyFont(int _val)
    {
        if (mPlayerHeadMoneyFont != null)
        {
            // Calls AddMoney rather than SetMoney, so _val is passed as an amount to add to the
            // head label.
            mPlayerHeadMoneyFont.AddMoney(_val);
        }
    }

    public bool IsSetItem()
    {
        return mIsSetItem;
    }

    //装備をからにする
    public void Reset()
    {
        // If the icon reference is missing, nothing is cleared, and that includes mIsSetItem.
        if (mItemIcon != null)
        {
            mItemIcon.GetComponent<Image>().sprite = null;
            mItemIcon.SetActive(false);
            if (mItemIconNumber != null)
            {
                mItemIconNumber.text = "";
            }
            mIsSetItem = false;
        }

    }

    /// <summary>
    /// アイコンをセット
    /// </summary>
    /// <param name="spriteSouce"></param>
    public void SetIcon(Sprite spriteSouce)
    {
        mItemIcon.GetComponent<Image>().sprite = spriteSouce;
    }

    /// <summary>
    /// 装備獲得で表示の切替
    /// </summary>
    /// <param name="item"></param>
    /// <param name="PlayerNum"></param>
    public void SetIcon(EquipmentDB.ShopItem item, int PlayerNum)
    {
        {
            // Only the item type changes the icon; PlayerNum is shown as the held count.
            if (item.type == EquipmentDB.ShopItemType.item)
            {
                mItemIcon.SetActive(true);
                mItemIcon.GetComponent<Image>().sprite = item.spriteSouce;
                if (mItemIconNumber != null)
                {
                    mItemIconNumber.text = PlayerNum.ToString();
                }
                mIsSetItem = true;
            }
        }
    }

    /// <summary>
    /// アイテム使用
    /// </summary>
    /// <param name="item"></param>
    public void UseItem(EquipmentDB.ShopItem item)
    {
        // The count is decremented for every item type, but only the item type updates the HUD.
        item.num--;
        if (item.type == EquipmentDB.ShopItemType.item)
        {
            mItemIconNumber.text = item.num.ToString();

            // Example: with num 1 the label shows 0, the icon is cleared and hidden, mIsSetItem
            // becomes false and item.no is set to -1; only an exact zero clears.
            if (item.num == 0)
            {
                mItemIcon.GetComponent<Image>().sprite = null;
                mItemIcon.SetActive(false);

                mIsSetItem = false;
                item.no = -1;
            }
        }
    }

    public  bool IsBuyType(EquipmentDB.ShopItemType type)
    {
        bool ret = false;
        // Every type other than item returns false; an item returns true only while nothing is
        // held.
        if (type == EquipmentDB.ShopItemType.item)
        {
            if (mIsSetItem == false)
            {
                ret = true;
            }
        }
        return ret;
    }

    public void ZizouUI(bool f)
    {
    }

    public void HierarchyShow()
    {
    }

    public void Pause(bool f)
    {
    }


    public void PushTitleRetrun()
    {
    }

    public void ShopPanelSet(EquipmentDB.ShopItem item)
    {
        mShopPanelObj.SetActive(true);
    }
    public void ShopPanelSetActive(bool f)
    {
        mShopPanelObj.SetActive(f);
    }

    public void StatusUpPanelSetAvtive(bool f)
    {
        if (mStatusUpPanel == null) return;

        mStatusUpPanel.SetActive(f);
        // Open runs after the panel is activated, and Close runs after it is deactivated.
        if(f)
        {
            mStatusUpPanel.GetComponent<StatuUpManager>().Open();
        }
        else
        {
            mStatusUpPanel.GetComponent<StatuUpManager>().Close();
        }
    }

}
