/*
 * Throws a weapon for skill points. A shot press, when the player may act and the skill holds
 * CostSP (20), moves the shot unit to the shot point and calls Throw. Throw spends the points,
 * picks the prefab for mType, spawns it at the shot point and sets its speed for that type. The
 * weapon is removed after 2 s.
 */
using UnityEngine;

public class PlayerThrowWepon : PlayerAbility
{
    public PlayerShotUnit mShotUnit;
    float CostSP = 20f;

    public enum type
    {
        SyurikenS,
        SyurikenM,
        SyurikenL,
        Sickle,
    }

    /// <summary>
    /// Until SetType is called this is SyurikenS, the enum's first value.
    /// </summary>
    type mType;

    public override void Input()
    {
        base.Input();

        bool isGround = mPlayer.mMove.controller.collisions.below;
        if (mPlayer.mIsAddAction == false && mState.IsMellee()) return;

        if (mInput.IsButtonDownShot(true))
        {
            if (mPlayer.IsPossibleMove() || mPlayer.mIsAddAction || !isGround )
            {
                // The cost is checked here first because Throw spends the points without checking.
                if (mPlayer.mSkill.IsUse(CostSP, false))
                {
                    mShotUnit = mPlayer.mShotUnit.GetComponent<PlayerShotUnit>();
                    mShotUnit.SetPos(mPlayer.mShotPosObj.transform);
                    Throw();
                }
            }

        }

    }

    public void SetType(type _type)
    {
        mType = _type;
    }

    public void Throw()
    {
        mPlayer.mSkill.Use(CostSP);
        GameObject obj = null;
        switch (mType)
        {
            case type.SyurikenS:
                obj = GameManager.Ins.mSyurikenS;
                break;
            case type.SyurikenM:
                obj = GameManager.Ins.mSyurikenM;
                break;
            case type.SyurikenL:
                obj = GameManager.Ins.mSyurikenL;
                break;
            case type.Sickle:
                obj = GameManager.Ins.mSickle;
                break;
        }

        var syuriken = Util.Instans(obj, mPlayer.mShotPosObj.transform.position);
        int dir = mPlayer.GetLookAt();
        // Shuriken speed grows with size: 3, 4.5 and 6 units per second along the facing. The
        // sickle uses PlayerSickle and starts at (dir, 2.5), so it also rises. For example,
        // SyurikenM facing -1 gets (-4.5, 0).
        switch (mType)
        {
            case type.SyurikenS:
                syuriken.GetComponent<PlayerSyuriken>().Setup(mPlayer.GetAtkNo(), 1, new Vector2(dir * 3, 0), -dir);
                break;
            case type.SyurikenM:
                syuriken.GetComponent<PlayerSyuriken>().Setup(mPlayer.GetAtkNo(), 1, new Vector2(dir * 4.5f, 0), -dir);
                break;
            case type.SyurikenL:
                syuriken.GetComponent<PlayerSyuriken>().Setup(mPlayer.GetAtkNo(), 1, new Vector2(dir * 6, 0), -dir);
                break;
            case type.Sickle:
                syuriken.GetComponent<PlayerSickle>().Setup(1, new Vector2(dir * 1, 2.5f), -dir);
                break;
        }
        Destroy(syuriken, 2f);
    }

    public override void Process()
    {
        base.Process();
    }

}
