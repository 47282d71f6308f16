/*
 * Holds the player's four upgrade levels, each capped by its own maximum, and a money total that
 * is pushed to StatusUIManager when it changes. The public level methods pick one private Level by
 * the Type value and forward to it. Setup must run first to set the caps; before that every
 * maximum is 0 and every level counts as maxed. Money grows only to 9999 through AddMoney, while
 * SubMoney has no lower bound.
 */
using UnityEngine;

public class PlayerParameter
{
    public enum Type
    {
        Hp,
        Sp,
        Syuriken,
        Sickle
    }


    private Level mHpLevel = new Level();
    private Level mSpLevel = new Level();
    private Level mShurikenLevel = new Level();
    private Level mSickleLevel = new Level();

    /// <summary>
    /// One capped counter; IsMax holds once current reaches or passes max.
    /// </summary>
    private class Level
    {
        private int mMax;
        private int mCurrent;

        public void Setup(int max, int cur)
        {
            mMax = max;
            mCurrent = cur;
        }
        public bool IsMax()
        {
            if (mMax <= mCurrent)
            {
                return true;
            }
            return false;
        }
        public bool Up()
        {
            if (IsMax() == true)
            {
                return false;
            }
            mCurrent++;
            return true;
        }
        /// <summary>
        /// Rejects only values above max; values below zero are stored.
        /// </summary>
        public bool Set(int level)
        {
            if (mMax < level)
            {
                return false;
            }
            mCurrent = level;
            return true;
        }
        public int GetMax()
        {
            return mMax;
        }
        public int GetCurrent()
        {
            return mCurrent;
        }
    }

    public void Setup()
    {
        // Caps: Hp and Sp 5, Syuriken and Sickle 2, each starting at 0.
        mHpLevel.Setup(5, 0);
        mSpLevel.Setup(5, 0);
        mShurikenLevel.Setup(2, 0);
        mSickleLevel.Setup(2, 0);
    }

    public bool IsMax(Type type)
    {
        switch (type)
        {
            case Type.Hp:
                return mHpLevel.IsMax();

            case Type.Sp:
                return mSpLevel.IsMax();

            case Type.Syuriken:
                return mShurikenLevel.IsMax();

            case Type.Sickle:
                return mSickleLevel.IsMax();

            default:
                return false;
        }
    }

    public bool LevelUp(Type type)
    {
        // Starts true, so a Type value outside the four cases reports success without changing
        // anything.
        bool ret = true;

        switch (type)
        {
            case Type.Hp:
                ret = mHpLevel.Up();
                break;

            case Type.Sp:
                ret = mSpLevel.Up();
                break;

            case Type.Syuriken:
                ret = mShurikenLevel.Up();
                break;

            case Type.Sickle:
                ret = mSickleLevel.Up();
                break;
        }
        return ret;
    }
    public void LevelSet(Type type, int level)
    {
        switch (type)
        {
            default:
                return;

            case Type.Hp:
                // Set's false result for an over-cap level is dropped, so the call does nothing in
                // that case.
                mHpLevel.Set(level);
                break;

            case Type.Sp:
                mSpLevel.Set(level);
                break;

            case Type.Syuriken:
                mShurikenLevel.Set(level);
                break;

            case Type.Sickle:
                mSickleLevel.Set(level);
                break;
        }
    }
    public int GetLevel(Type type)
    {
        int ret = 0;

        switch (type)
        {
            case Type.Hp:
                ret = mHpLevel.GetCurrent();
                break;

            case Type.Sp:
                ret = mSpLevel.GetCurrent();
                break;

            case Type.Syuriken:
                ret = mShurikenLevel.GetCurrent();
                break;

            case Type.Sickle:
                ret = mSickleLevel.GetCurrent();
                break;
        }
        return ret;
    }



    int mMoney = 0;

    public int GetMoney()
    {
        return mMoney;
    }

    public void SetMoney(int money, bool animeHide = false)
    {
        mMoney = money;
    }

    /// <summary>
    /// Only checks affordability, returning true when Value is at most the total; it deducts
    /// nothing.
    /// </summary>
    public bool IsUseMoney(int Value, bool animeHide = false)
    {
        if (Value > mMoney)
        {
            return false;
        }
        return true;
    }

    public void AddMoney(int money, bool animeHide = false)
    {
        mMoney += money;
        // Clamp example: 9990 plus 20 gives 10010, stored as 9999.
        if (mMoney >= 9999)
        {
            mMoney = 9999;
        }
        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetMoney(mMoney);
        }

        // Passes the amount added, not the new total, to the head display.
        SetMoneyAccumulation(money);
    }
    //お金を消費する
    public void SubMoney(int money)
    {
        mMoney -= money;
        // Unlike AddMoney, this dereferences StatusUIManager.Ins without a null check, so the UI
        // manager must exist.
        StatusUIManager.Ins.SetMoney(mMoney);
    }

    public void SetMoneyAccumulation(int val)
    {
        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetPlayerHeadMoneyFont(val);
        }
    }
}
