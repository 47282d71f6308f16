using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stage's enemy manager: enemy kinds, the prefabs enemies spawn, and the stage restart that
/// puts the enemies placed under this object back as they started.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Ins;

    public enum EType
    {
        None,
        EYE,
        Fly,
        Umbrella,
        FIREBALL,
        FireBallBule,
        FireBallGreen,
        BOSS1,
        GateKeeper,
        DOG,
        Wheel,
        st2Boss,
        St2SuperArmor,
        Ninja_woman,
        BUMBOO,
        LeftRight,
        Boar,
        SickeKarakuri,
        Throw,
        SmallTurret,
    }

    public GameObject mAtkItemScythe;       //投げ鎌（EnemyBulletCustom）
    public GameObject mFixdTurretBullet;    //固定砲台の弾（EnemyBullet）
    public GameObject mArmorAtkMapEffect;   //マップ上のエフェクト（自分で消える）

    public GameObject mEyePref;
    public GameObject mFlyPref;
    public GameObject mUmbrellaPref;
    public GameObject mFireBallPref;        //EnemyAiFire

    List<GameObject> mEnemyList = new List<GameObject>();   //今ステージにいる敵
    List<GameObject> mStockList = new List<GameObject>();   //開始時の敵の控え（非アクティブ）

    void Awake()
    {
        Ins = this;

        // The enemies placed under this object are the stage's enemies. Death destroys an enemy,
        // so an inactive copy of each is put aside here, before any of them has moved.
        foreach (EnemyControll enemy in GetComponentsInChildren<EnemyControll>())
        {
            GameObject obj = enemy.gameObject;
            obj.SetActive(false);
            GameObject stock = Instantiate(obj);
            obj.SetActive(true);
            mEnemyList.Add(obj);
            mStockList.Add(stock);
        }
    }

    public GameObject GetTypeEnemyPref(EType type)
    {
        switch (type)
        {
            case EType.EYE: return mEyePref;
            case EType.Fly: return mFlyPref;
            case EType.Umbrella: return mUmbrellaPref;
            case EType.FIREBALL: return mFireBallPref;
        }
        return null;
    }

    /// <summary>
    /// Every stage enemy still in play is removed and a fresh copy of each takes its place, at its
    /// start position and scale, with full life; the copy sets itself up in its own Awake/Start.
    /// </summary>
    public void ReStart()
    {
        foreach (GameObject obj in mEnemyList)
        {
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        mEnemyList.Clear();

        foreach (GameObject stock in mStockList)
        {
            GameObject obj = Instantiate(stock);
            obj.SetActive(true);
            mEnemyList.Add(obj);
        }
    }
}
