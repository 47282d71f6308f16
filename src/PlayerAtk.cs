/*
 * Turns attack presses into ground and air combos. On the ground, a press with no vertical input
 * from a movable state, air_downAtk1 or up_atk starts atk1. Later presses during the atk1 or atk2
 * animation queue the next hit through ChangeNextState. In the air, air_atk starts only when not
 * dashing and not already in an air attack, and presses during the air_atk1 or air_atk2 animation
 * chain the next step. The third hit of each chain passes 2 instead of 1 as the fourth attack
 * argument.
 */
using UnityEngine;

public class PlayerAtk : PlayerAbility
{
    float mAtk1Sec = 0.4f;
    float mAtk2Sec = 0.4f;
    float mAtk3Sec = 0.5f;

    public override void Input()
    {
        Player player = mPlayer;

        // Returning to the wait animation clears animation parameters, so a finished combo does
        // not carry over into the next one.
        if (player.IsAnime("wait"))
        {
            mPlayer.animeParamReset();
        }

        if (mInput.IsButtonDownAtk(true) )
        {
            if (player.mMove.controller.collisions.below )
            {
                if (player.IsPossibleMove() ||
                    player.GetState() == PlayerStateMachine.State.air_downAtk1 ||
                    player.GetState() == PlayerStateMachine.State.up_atk  )
                {
                    // Any vertical input makes this press do nothing here. The up and down attack
                    // abilities check vertical input themselves.
                    if (mInput.GetInputVector(true).y == 0 )
                    {
                        player.SetAtkInfo("atk1",mPlayer.GetLookAt(), 0, 1f, Player.AtkType.Default);
                        player.GetStateMachine().ChangeState(PlayerStateMachine.State.atk1, true, mAtk1Sec );
                    }
                    // This return runs even when no attack started, so a press from a movable
                    // state never reaches the combo checks below.
                    return;
                }

                // The combo step is chosen from the animation now playing, not from the state
                // machine state.
                if (player.IsAnime("atk1"))
                {
                    player.SetAtkInfo("atk2", mPlayer.GetLookAt(), 0, 1f, Player.AtkType.Default);

                    player.GetStateMachine().ChangeNextState(PlayerStateMachine.State.atk2,mAtk2Sec);
                    return;
                }

                if (player.IsAnime("atk2"))
                {
                    player.SetAtkInfo("atk3", mPlayer.GetLookAt(), 0, 2f, Player.AtkType.Default);

                    player.GetStateMachine().ChangeNextState(PlayerStateMachine.State.atk3, mAtk3Sec);
                    return;
                }
            }
            else
            {
                // The opening air attack needs neutral vertical input, no dash and no air attack
                // already running. Any other press falls through to the chain checks.
                if(mInput.GetInputVector(true).y == 0 &&
                    !player.GetStateMachine().IsDash() &&
                    player.GetStateMachine().GetState() != PlayerStateMachine.State.air_atk &&
                    player.GetStateMachine().GetState() != PlayerStateMachine.State.air_atk2 &&
                    player.GetStateMachine().GetState() != PlayerStateMachine.State.air_atk3  )
                {
                    // In the air the state is changed before the attack info is set, while on the
                    // ground the info is set first.
                    player.GetStateMachine().ChangeState(PlayerStateMachine.State.air_atk, true, mAtk1Sec );

                    player.SetAtkInfo("air_atk1", mPlayer.GetLookAt(), 0, 1f);
                    return;
                }
                else
                {
                    if (player.IsAnime("air_atk1"))
                    {
                        player.GetStateMachine().ChangeNextState(PlayerStateMachine.State.air_atk2, mAtk2Sec);

                        player.SetAtkInfo("air_atk2", mPlayer.GetLookAt(), 0, 1f);
                    }
                    else if( player.IsAnime("air_atk2"))
                    {
                        player.GetStateMachine().ChangeNextState(PlayerStateMachine.State.air_atk3, mAtk3Sec);

                        player.SetAtkInfo("air_atk3", mPlayer.GetLookAt(), 0, 2f);
                    }

                }             
            }
        }


    }

    public override void Process()
    {
        
    }
}
