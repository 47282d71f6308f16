/*
 * Opens the box when Action is called while its wait animation plays. The open animation is set
 * each time, but contents drop only on the first call. Depending on Type or a random roll, it
 * spawns a heal item, a spread of coins, or both, then plays a crash sound and a crack effect.
 * Spawned coins are kept so Uninit can remove any that remain.
 */
using UnityEngine;


public class TreasureBox : MonoBehaviour
{
    public int AddPopCoin;

    public enum PopType
    {
        Rundom,
        Coin,
        Haert,
        Both,
    }
    public PopType Type;

    Animator mAnime;
    [System.NonSerialized]
    public bool mIsOpen;

    GameObject[] mCoinArray;
    int mCoinCnt = 0;
    int mCreateNum;
    public int RandAddMin = -2;
    public int RandAddMax = 3;

    GameObject mCenter;

    void Start()
    {
        mAnime = GetComponent<Animator>();
        mCenter = transform.Find("center").gameObject;
    }


    public void Uninit()
    {
        // Coins exist to clear only if the box was opened with a coin drop.
        if (!mIsOpen || mCoinArray == null) return;

        for (int i = 0; i < mCoinArray.Length; i++)
        {
            if (mCoinArray[i] != null) Destroy(mCoinArray[i]);
        }
    }

    public bool IsAnime(string name)
    {
        return mAnime.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    public void Action()
    {
        if (IsAnime("wait"))
        {
            mAnime.SetBool("bOpen", true);

            if (!mIsOpen)
            {
                mIsOpen = true;

                int rand = 0;
                // The integer Random.Range excludes its upper bound, giving 0, 1 or 2: 0 drops a
                // heal item, 1 drops coins and 2 drops both.
                if (Type == PopType.Rundom) rand = Random.Range(0, 3);
                else if (Type == PopType.Coin) rand = 1;
                else if (Type == PopType.Haert) rand = 0;
                else if (Type == PopType.Both) rand = 2;

                //回復
                if (rand == 0 || rand == 2)
                {
                    var obj = Util.Instans(GameManager.Ins.mHealItemPref, mCenter.transform.position);
                    // The heal item spawns at the center child but is then moved to the box's own
                    // position.
                    obj.transform.position = transform.position;
                }

                if (rand == 1 || rand == 2)
                {
                    int coinNum = AddPopCoin;

                    // Min and max are sorted, so reversed inspector values still give a valid
                    // range.
                    int nRandMin = Mathf.Min(RandAddMin, RandAddMax);
                    int nRandMax = Mathf.Max(RandAddMin, RandAddMax);

                    // The +1 makes RandAddMax itself possible. For example, AddPopCoin 5 with the
                    // range -2..3 gives 3 to 8 coins.
                    coinNum += Random.Range(nRandMin, nRandMax + 1);
                    mCreateNum = coinNum;
                    mCoinArray = new GameObject[coinNum];

                    for (int i = 0; i < mCreateNum; i++)
                    {
                        var obj = Util.Instans(GameManager.Ins.mCoinPref, mCenter.transform.position);
                        // mCoinCnt is never reset, which holds because this block runs only on the
                        // first opening.
                        mCoinArray[mCoinCnt++] = obj;
                        obj.GetComponent<MoneyObj>().Setup();
                    }
                }

                SoundManager.Ins.SE_Crash();
                var crackObj = Util.Instans(GameManager.Ins.mBlockCrackEffPref, mCenter.transform.position);
                Destroy(crackObj, 1f);
            }
        }
    }




}
