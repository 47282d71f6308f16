/*
 * Manages the kunai throw and the warp to it. A shot press with no kunai out enters kunai_throw
 * for 0.5 s; KunaiThrow creates the kunai. A press after the kunai has hit something sets the warp
 * attack, enters kunai_wrap for 0.7 s and plays a thunder effect at the kunai. ThunderWarp moves
 * the player to the hit point and removes the kunai. Process allows a new throw once the kunai
 * object is gone.
 */
using UnityEngine;

public class PlayerKunaiMove : PlayerAbility
{
    /// <summary>
    /// Set by KunaiThrow and cleared in Process once mKunai has been destroyed, either by the 2 s
    /// timer or by a warp.
    /// </summary>
    bool mIsThrow;
    GameObject mKunai;


    public override void Input()
    {
        base.Input();

        bool isGround = mPlayer.mMove.controller.collisions.below;
        if (mPlayer.mIsAddAction == false && mState.IsMellee()) return;

        if (mInput.IsButtonDownShot(true))
        {
            if (mPlayer.IsPossibleMove() || mPlayer.mIsAddAction || !isGround)
            {
                if (mIsThrow)
                {
                    // A kunai that is still flying without a hit makes the press do nothing.
                    if (mKunai != null && mKunai.GetComponent<PlayerKunai>().mIsHit)
                    {
                        mPlayer.SetAtkInfo("kunai_warp", mPlayer.GetLookAt(), 0,2);
                        mState.ChangeState(PlayerStateMachine.State.kunai_wrap, true, 0.7f);

                        var info = new EffectManger.EffectSetInfo();
                        info.isAutoDestroy = true;
                        info.type = EffectManger.EffectType.Thunder;
                        info.trans = mKunai.transform;

                        EffectManger.Ins.Create(info);
                    }
                }
                else
                {
                    mState.ChangeState(PlayerStateMachine.State.kunai_throw, true, 0.5f);
                }
            }
        }
    }



    public void KunaiThrow()
    {
        mIsThrow = true;
        mKunai = Util.Instans(GameManager.Ins.mAtkItem00, mPlayer.mShotPosObj.transform.position );
        int dir = mPlayer.GetLookAt();
        // The kunai flies at 6 units per second in the facing direction, for example (-6, 0) when
        // facing -1. The opposite sign is passed as the last argument.
        mKunai.GetComponent<PlayerKunai>().Setup( 1, new Vector2(dir * 6, 0), -dir);
        Destroy(mKunai, 2f);
    }

    public void ThunderWarp()
    {
        if (mKunai == null) return;
        if (mKunai.GetComponent<PlayerKunai>().mIsHit)
        {
            Debug.Log("Warp");
            var hitPos = mKunai.GetComponent<PlayerKunai>().GetHitPos();
            // The player lands 0.14 units below the recorded hit point.
            hitPos.y -= 0.14f;
            mPlayer.transform.position = hitPos;
            Destroy(mKunai);
        }
    }

    public void ThunderEffect()
    {

        var info = new EffectManger.EffectSetInfo();
        info.type = EffectManger.EffectType.ThunderWarp;
        info.trans = transform;
        Destroy(EffectManger.Ins.Create(info), 1f);
    }

    public override void Process()
    {
        base.Process();

        Player player = mPlayer;
        PlayerStateMachine state = mPlayer.GetStateMachine();
        var vec = mInput.GetInputVector(true);


        if( mIsThrow )
        {
            // A destroyed Unity object compares equal to null, so this detects removal by either
            // Destroy call.
            if(mKunai == null )
            {
                mIsThrow = false;
            }
        }
    }
}
