/*
 * Runs an upgrade shop with HP, SP and shuriken options laid out as children of a "root" child.
 * Setup must run before Open, because it caches those children and their "coinValue" price texts.
 * Open enters the select state, highlights the current entry and fills in prices and labels. While
 * selecting, Update moves focus on left and right input. On confirm it checks money and max level,
 * deducts the price, applies the upgrade and refreshes the display through PriceSet. Close returns
 * to the wait state, in which Update does nothing.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//----------------------------------------
//! @brief　ステータス設計書
//!
//| タイトル        | ステータスアップ用処理  |
//|-----------------|-------------------------|
//| プロジェクト名  | FAITH                   |
//| ファイル名      | StatuUpManager.cs       |
//| クラス名        | StatuUpManager          |
//| 処理名          | StatuUpManager          |
//| 入力条件        |                         |
//| 参照方法        |                         |
//| 出力条件        |                         |
//|-----------------|-------------------------|
//----------------------------------------

public class StatuUpManager : MonoBehaviour
{
    //! アップ対象用列挙
    private enum type : int
    {
        hpUp,  //! HP
        spUp,  //! SP
        shuriken
    }

    //! メニュー動作用列挙
    private enum state : int
    {
        wait,       ///待機
        openAnime,  ///オープン動作
        select,     ///セレクト動作
        endAnime    ///終了時
    }

    //! 場所移動量判定用列挙子
    private enum MoveDirector : int
    {
        Left, Right, None
    }

    //! カレント配列
    int mCurrentNo = 0;

    //! UIリスト
    GameObject[] mUiList;

    //! UIの子供の数を保持
    int mMaxChildNum;

    //! 値段のカスタマイズ用変数
    int[] hpUpMoneyTable = new int[7] { 100, 200, 300, 400, 500, 600, 700 };       //! HP判定用
    /// <summary>
    /// Each table is indexed by the player's current level for that stat, so level 0 costs 100 and
    /// level 6 costs 700. A level of 7 or more would index past the end.
    /// </summary>
    int[] spUpMoneyTable = new int[7] { 100, 200, 300, 400, 500, 600, 700 };       //! SP判定用
    /// <summary>
    /// Shuriken price by level: level 0 costs 300 and level 1 costs 500. The level-2 entry reads 0.
    /// </summary>
    int[] shurikenMoneyTable = new int[3] { 300, 500, 0 };                          //! 投擲武器用
    string[] shurikenUpdateText = new string[2] { "シュリケン強化", "最大" };       //! 投擲武器用
    int[] sickleMoneyTable = new int[3] { 100, 200, 0 };                           //! 鎌判定用
    string[] sickleUpdateText = new string[2] { "鎌強化", "最大" };                 //! 鎌判定用
    //! textリスト
    public TextMeshProUGUI[] mTexts;
    //! アニメ状態
    state mState = state.wait;
    //! 選択しているタイプ
    type mSelectType;
    //! Ui表示
    Text mHpPriceText;
    Text mSpPriceText;
    Text mSyurikenPriceText;

    /// <summary>
    /// Once set, BuyJump and Shake return without doing anything.
    /// </summary>
    bool IsJumpAnim = false;
    //! UI本体
    public void Setup()
    {
        Transform selectUi = transform.Find("root");
        // Children 0, 1 and 2 must be the HP, SP and shuriken entries, because the price lookups
        // below and selectFocus both map by index.
        mMaxChildNum = selectUi.childCount;
        mUiList = new GameObject[mMaxChildNum];

        for (int i = 0; i < mMaxChildNum; i++)
        {
            mUiList[i] = selectUi.GetChild(i).gameObject;
        }

        mHpPriceText = mUiList[0].transform.Find("coinValue").GetComponent<Text>();
        mSpPriceText = mUiList[1].transform.Find("coinValue").GetComponent<Text>();
        mSyurikenPriceText = mUiList[2].transform.Find("coinValue").GetComponent<Text>();
    }

    //! オープン処理
    public void Open()
    {
        // Focus is refreshed without moving, so reopening keeps the last chosen entry highlighted
        // instead of returning to the first.
        mState = state.select;
        selectFocus(MoveDirector.None);
        PriceSet();
    }

    /// <summary>
    /// Reads each stat's level and shows the matching table price, so HP at level 2 shows 300. If
    /// TextManager exists it also sets the labels, and a stat at max gets word 16 with a price of
    /// "0".
    /// </summary>
    private void PriceSet()
    {
        Player player = GameManager.Ins.mPlayer;

        int hpLevel = player.GetParam().GetLevel(PlayerParameter.Type.Hp);
        int hpPrice = hpUpMoneyTable[hpLevel];
        mHpPriceText.text = hpPrice.ToString();

        int spLevel = player.GetParam().GetLevel(PlayerParameter.Type.Sp);
        int spPrice = spUpMoneyTable[spLevel];
        mSpPriceText.text = spPrice.ToString();

        int syuLevel = player.GetParam().GetLevel(PlayerParameter.Type.Syuriken);
        int syuPrice = shurikenMoneyTable[syuLevel];
        mSyurikenPriceText.text = syuPrice.ToString();

        // txt設定
        if (TextManager.Ins != null)
        {
            // mTexts needs at least five entries. Index 2 is filled below with word 16 or word 12,
            // depending on whether the shuriken is at max.
            TextManager.Ins.SetFont(mTexts);
            mTexts[0].text = TextManager.Ins.GetWord(10);
            mTexts[1].text = TextManager.Ins.GetWord(11);
            mTexts[3].text = TextManager.Ins.GetWord((int)TextManager.Type.returnText);
            mTexts[4].text = TextManager.Ins.GetWord(17);

            if (player.GetParam().IsMax(PlayerParameter.Type.Hp) == true)
            {
                mTexts[0].text = TextManager.Ins.GetWord(16);
                mHpPriceText.text =  "0";
            }
            if (player.GetParam().IsMax(PlayerParameter.Type.Sp) == true)
            {
                mTexts[1].text = TextManager.Ins.GetWord(16);
                mSpPriceText.text = "0";
            }
            if (player.GetParam().IsMax(PlayerParameter.Type.Syuriken) == true)
            {
                mTexts[2].text = TextManager.Ins.GetWord(16);
                mSyurikenPriceText.text = "0";
            }
            else
            {
                mTexts[2].text = TextManager.Ins.GetWord(12);
            }
        }
    }

    //! 閉じる処理
    public void Close()
    {
        mState = state.wait;
    }

    void Update()
    {
        switch (mState)
        {
            case state.wait:
                break;

            case state.select:
            {
                PlayerInputManger input = GameManager.Ins.mPlayer.mInput;

                // Left and right are checked separately. Pressing both in one frame moves left and
                // then right, ending on the same entry with the select sound played twice.
                if(input.ButtonDownLeft() == true)
                {
                    SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);
                    selectFocus(MoveDirector.Left);
                }
                if(input.ButtonDownRight() == true)
                {
                    SoundManager.Ins.SE_Play(SoundManager.SE_Type.UI_Select);
                    selectFocus(MoveDirector.Right);
                }

                // Each branch reads the price for the current level and checks affordability with
                // IsUseMoney, then the max level. Only after both checks does it deduct money,
                // update the status money display, apply the stat and call PriceSet, so the shown
                // price moves to the next level.
                if (input.IsButtonDownConfirm() == true)
                {
                    Player player = GameManager.Ins.mPlayer;
                    StatusUIManager status = StatusUIManager.Ins;

                    if (mSelectType == type.hpUp)
                    {
                        int level = player.GetParam().GetLevel(PlayerParameter.Type.Hp);
                        int price = hpUpMoneyTable[level];
                        if (player.GetParam().IsUseMoney(price) == true)
                        {
                            if (player.GetParam().IsMax(PlayerParameter.Type.Hp) == false)
                            {
                                player.GetParam().SubMoney(price);
                                status.SetMoney(player.GetParam().GetMoney());

                                player.AddHP();

                                PriceSet();

                                SoundManager.Ins.SE_Play(SoundManager.SE_Type.Buy);
                                BuyJump();
                            }
                            else
                            {
                                NotBuy();
                            }
                        }
                        else
                        {
                            NotBuy();
                        }
                    }
                    else if (mSelectType == type.spUp)
                    {

                        int level = player.GetParam().GetLevel(PlayerParameter.Type.Sp);
                        int price = spUpMoneyTable[level];

                        if (player.GetParam().IsUseMoney(price) == true)
                        {
                            if (player.GetParam().IsMax(PlayerParameter.Type.Sp) == false)
                            {
                                // For SP, the status UI is told first through IsAddSP, before
                                // money is deducted and AddSP runs.
                                status.IsAddSP();
                                player.GetParam().SubMoney(price);
                                status.SetMoney(player.GetParam().GetMoney());

                                player.AddSP();

                                PriceSet();

                                SoundManager.Ins.SE_Play(SoundManager.SE_Type.Buy);
                                BuyJump();
                            }
                            else
                            {
                                NotBuy();
                                Debug.Log("Max");
                            }
                        }
                        else
                        {
                            NotBuy();
                            Debug.Log("NoMony");
                        }
                    }
                    else if (mSelectType == type.shuriken)
                    {
                        int level = player.GetParam().GetLevel(PlayerParameter.Type.Syuriken);
                        int price = shurikenMoneyTable[level];
                        if (player.GetParam().IsUseMoney(price) == true)
                        {
                            bool isMax = player.GetParam().IsMax(PlayerParameter.Type.Syuriken);

                            // The thrown weapon is chosen from the level read before purchase:
                            // level 0 sets SyurikenM and level 1 sets SyurikenL. This runs once
                            // affordability passes, ahead of the max check.
                            if (level == 0)
                                player.SetRangeWepon(PlayerThrowWepon.type.SyurikenM);
                            else if (level == 1)
                                player.SetRangeWepon(PlayerThrowWepon.type.SyurikenL);

                            if (isMax == true)
                            {
                                NotBuy();
                            }
                            else
                            {
                                if (TextManager.Ins != null)
                                    mTexts[2].text = TextManager.Ins.GetWord(13);
                                player.GetParam().SubMoney(price);
                                status.SetMoney(player.GetParam().GetMoney());

                                PriceSet();

                                SoundManager.Ins.SE_Play(SoundManager.SE_Type.Buy);
                                BuyJump();
                            }
                        }
                        else
                        {
                            NotBuy();
                        }
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Resets every option to scale 1, moves the index with wrap-around, enlarges the chosen option
    /// to 1.2 and maps the index to mSelectType. With three options, Left from 0 wraps to 2 and
    /// Right from 2 wraps to 0. None only reapplies the highlight.
    /// </summary>
    private void selectFocus(MoveDirector Director)
    {
        for (int i = 0; i < mMaxChildNum; i++)
        {
            mUiList[i].transform.localScale = new Vector3(1f, 1f, 1f);
        }

        switch (Director)
        {
            case MoveDirector.Left:
                mCurrentNo--;
                if (mCurrentNo < 0)
                {
                    mCurrentNo = mMaxChildNum - 1;
                }
                break;

            case MoveDirector.Right:
                mCurrentNo++;
                if (mCurrentNo >= mMaxChildNum)
                {
                    mCurrentNo = 0;
                }
                break;
        }

        mUiList[mCurrentNo].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);


        // Only indexes 0 to 2 map to a type; any other index keeps the previous mSelectType.
        switch (mCurrentNo)
        {
            case 0:
                mSelectType = type.hpUp;
                break;
            case 1:
                mSelectType = type.spUp;
                break;
            case 2:
                mSelectType = type.shuriken;
                break;
        }



    }

    private void BuyJump()
    {
        if (IsJumpAnim == true)
            return;

        IsJumpAnim = true;
        var originalPosition = mUiList[mCurrentNo].transform.position;
    }

    /// <summary>
    /// Failure feedback is only the BuBu sound effect, and shop state stays unchanged.
    /// </summary>
    private void NotBuy()
    {
        SoundManager.Ins.SE_Play(SoundManager.SE_Type.BuBu);
    }

    /// <summary>
    /// Moves the focused entry to 20 units left of its start over 0.1 s, then to 20 units right
    /// over 0.1 s, then snaps it back and clears IsJumpAnim. For example, from x = 100 it tweens to
    /// 80, then to 120, then returns to 100.
    /// </summary>
    private void Shake()
    {
        if (IsJumpAnim == true)
            return;

        IsJumpAnim = true;
        var originalPosition = mUiList[mCurrentNo].transform.position;
        float startLeft = originalPosition.x - 20.0f;
        float endRight = originalPosition.x + 20.0f;
        float animTime = 0.1f;
        mUiList[mCurrentNo].transform.DOMoveX(startLeft, animTime).OnComplete(() =>
        {
            mUiList[mCurrentNo].transform.DOMoveX(endRight, animTime).OnComplete(() =>
            {
                // The closures capture originalPosition, so the snap-back restores the exact
                // position held before the first tween.
                mUiList[mCurrentNo].transform.position = originalPosition;
                IsJumpAnim = false;
            });
        });
    }
}
