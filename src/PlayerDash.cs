/*
 * Handles dashing. A dash press that is not blocked by an ongoing dash or by melee starts a ground
 * dash, or an air dash once per airtime. Starting a dash switches the player to the dodge layer
 * and arms two timers. Process counts them down: after 0.45 s the normal layer returns, and after
 * 0.6 s mIsDash clears so a new dash is allowed. The air dash counter resets on landing.
 */
using UnityEngine;

public class PlayerDash : PlayerAbility
{
    float mDashAnimTime = 0.3f;
    float COOL_TIME = 0.6f;
    float DODGE_TIME = 0.45f;
    /// <summary>
    /// Holds 0 or 1: whether the single air dash for this airtime is used.
    /// </summary>
    int mAirDashCnt;

    float mCoolTime;
    float mDodgeTime;
    bool mIsDash;
    public bool mDebugDraw = true;

    public void Start()
    {
        
        // Only the dodge timer is set here; mCoolTime starts at zero, which does not matter
        // because mIsDash starts false.
        DodgeTimeReset();
    }

    public void DashCoolTimeReset()
    {
        mIsDash = false;
        mCoolTime = COOL_TIME;
    }
    public void DodgeTimeReset()
    {
        mDodgeTime = DODGE_TIME;
    }


    GUIStyle m_guiStyle;
    GUIStyleState m_styleState;
    
    public override void Input()
    {
        base.Input();

        bool isGround = mPlayer.mMove.controller.collisions.below;
        if (mState.IsDash()) return;
        // During a melee attack a dash is accepted only when the player's mIsAddAction flag allows
        // follow-up actions.
        if (mPlayer.mIsAddAction == false && mState.IsMellee()) return;

        if (mInput.IsButtonDownDash(true))
        {
            if (mPlayer.IsPossibleMove() || mPlayer.mIsAddAction || !isGround)
            {
                Dash();
            }
        }
    }




    protected void Dash()
    {
        Player player = mPlayer;
        // A dash is refused until the cooldown has cleared mIsDash.
        if (mIsDash) return;

        if (!player.mMove.controller.collisions.below)
        {
            if (mAirDashCnt == 0)
            {
                mAirDashCnt++;
                mState.ChangeState(PlayerStateMachine.State.air_dash, true, mDashAnimTime);
            }
            else
            {
                return;
            }
        }
        else
        {
            mState.ChangeState(PlayerStateMachine.State.dash, true, mDashAnimTime);
        }
        // The dodge and the cooldown start only once the dash is sure, so a refused second air
        // dash gives neither.
        mIsDash = true;
        mPlayer.mDamage.DodgeLayer();

        mDodgeTime = DODGE_TIME;
        mCoolTime = COOL_TIME;

        // The ghost trail is set to 5 for the dash.
        player.mGhostSprite.trailSize = 5;
        player.mMove.SetDashDir(true);

        SoundManager.Ins.SE_Dash();

        // A hit effect spawns at the player's effect point, mirrored to the player's facing
        // through the copied scale, and is removed after one second.
        var hit = Util.Instans(GameManager.Ins.mHitEffectA, mPlayer.EffectPosObj.transform.position);
        hit.transform.localScale = mPlayer.transform.localScale;

        Destroy(hit, 1.0f);
    }


    public override void Process()
    {
        if (mIsDash)
        {
            mDodgeTime -= Time.deltaTime;

            // The dodge ends after 0.45 s, but mIsDash stays set until the 0.6 s cooldown expires.
            // That leaves about 0.15 s with no dodge in which a new dash is still refused. The
            // refilled dodge timer keeps counting down in that gap but cannot reach zero again
            // first.
            if (mDodgeTime <= 0)
            {
                DodgeTimeReset();
                mPlayer.mDamage.ResetLayer();
            }

            mCoolTime -= Time.deltaTime;

            if (mCoolTime <= 0)
            {
                DashCoolTimeReset();
            }
        }

        // Touching ground gives the air dash back and skips the airborne check below.
        if (mPlayer.mMove.IsGround())
        {
            mAirDashCnt = 0;

            return;
        }

        // Dashing while airborne, for example a ground dash that leaves a ledge, uses up the air
        // dash.
        if (mState.IsDash())
        {
            mAirDashCnt = 1;
        }
    }

    private void OnGUI()
    {
        
       
    }

}
