/*
 * Down plus attack, pressed while the player can move or is airborne, stops horizontal motion,
 * drives the player downward, registers the attack and enters air_downAtk1. Process then returns
 * to wait after 0.5 s spent grounded in that state.
 */
using UnityEngine;

public class PlayerAirDownAtk : PlayerAbility
{
    float returnSec = 0f;
    public override void Input()
    {
        base.Input();

        bool isGround = mPlayer.mMove.controller.collisions.below;

        // Only full downward input counts, for example a y of -1; a partial tilt of -0.7 does not
        // trigger the attack.
        if (mInput.IsButtonDownAtk(true) && 
            mInput.GetInputVector(true).y <= -1 )
        {
            if (mPlayer.IsPossibleMove() || !isGround)
            {
                // Horizontal speed is zeroed and vertical speed set to -5, so the dive goes
                // straight down.
                mPlayer.mMove.SetVelocity(new Vector3(0, -5, 0));

                mPlayer.SetAtkInfo("airDownAtk1",mPlayer.GetLookAt(), 
                    0, 1f,Player.AtkType.Default );

                mState.ChangeState(PlayerStateMachine.State.air_downAtk1,true,1);
                returnSec = 0f;
            }
        }
    }

    public override void Process()
    {
        Player player = mPlayer;
        PlayerStateMachine state = mPlayer.GetStateMachine();

        // While squatting the landing timer is left untouched.
        if (player.GetState() == PlayerStateMachine.State.squat) return;

        if (mPlayer.mMove.IsGround() &&player.GetState() == PlayerStateMachine.State.air_downAtk1)
        {
            // The timer only runs while grounded in this state; it resets once it fires and when a
            // down attack starts.
            returnSec += Time.deltaTime;

            if( returnSec >= 0.5f )
            {
                mState.ChangeState(PlayerStateMachine.State.wait,false,0);
                returnSec = 0f;
            }
        }
        
    }


}
