/*
 * With vertical input of at least 0.6 and an attack press, outside the squat states, sets the
 * pUpAtk attack and enters up_atk for 0.5 s. Its second argument is 0 rather than the facing.
 */
using UnityEngine;

public class PlayerUpAtk : PlayerAbility
{
    public override void Input()
    {
        base.Input();
        var ray = mPlayer.mMove.controller.collisions;

        Player player = mPlayer;
        if (player.GetState() == PlayerStateMachine.State.squat) return;
        if (player.GetState() == PlayerStateMachine.State.squat_move) return;

        if (mInput.GetInputVector(true).y >= 0.6)
        {
            if (mInput.IsButtonDownAtk(true))
            {
                mPlayer.SetAtkInfo("pUpAtk",0, 1,1);
                mState.ChangeState(PlayerStateMachine.State.up_atk, true, 0.5f);
            }
        }
    }

    public override void Process()
    {
        
    }
}
