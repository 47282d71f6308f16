/*
 * Controls squatting. Input enters squat when down is held on the ground. It leaves squat for wait
 * once down is released and nothing blocks overhead; running, dashing, air dashing and the down
 * attack are left alone. Process keeps the squat going while grounded, not dashing or meleeing and
 * holding down, and picks squat_move when there is horizontal input. IsAboveCollision checks for a
 * ceiling with short upward rays against the controller's collision mask.
 */
using UnityEngine;

public class PlayerSquat : PlayerAbility
{
    public float mRayLength = 0.1f;

    public override void Input()
    {
        base.Input();

        Player player = mPlayer;
        bool isGround = player.mMove.controller.collisions.below;
        var inputVec = mInput.GetInputVector(true);

        if (player.GetState() == PlayerStateMachine.State.run) return;
        if (player.GetState() == PlayerStateMachine.State.dash) return;
        if (player.GetState() == PlayerStateMachine.State.air_dash) return;
        if (player.GetState() == PlayerStateMachine.State.air_downAtk1) return;

        // The non-short-circuit & gives the same result here as && because both sides are plain
        // booleans.
        if (inputVec.y < 0 & isGround)
        {
            // Input does not turn squat_move back into squat; Process chooses between the two.
            if (player.GetState() == PlayerStateMachine.State.squat_move) return;

            player.SetState(PlayerStateMachine.State.squat);
        }
        else
        {
            bool nowSquat = false;

            if(player.GetState() == PlayerStateMachine.State.squat_move || player.GetState() == PlayerStateMachine.State.squat )
            {
                nowSquat = true;
            }

            // Standing up is refused while a collider sits just above, so the player stays
            // squatting under low ceilings.
            if( nowSquat && IsAboveCollision() )
            {
                return;
            }

            if (player.GetState() == PlayerStateMachine.State.squat || player.GetState() == PlayerStateMachine.State.squat_move)
            {
                player.SetState(PlayerStateMachine.State.wait );
            }
        }
    }


    bool IsAboveCollision()
    {
        Player player = mPlayer;
        bool result = false;
        float rayDir = 1f;
        float skin = player.mMove.controller.GetSkinWidth();
        float rayHspace = player.mMove.controller.GetVerticalRaySpacing();
        float rayLen = mRayLength;
        for (int i = 0; i < player.mMove.controller.verticalRayCount; i++)
        {
            // Each ray starts on the top edge, spaced by the controller's ray spacing. It is also
            // shifted by last frame's horizontal move, so the check leads in the direction of
            // travel.
            Vector2 rayOrigin = player.mMove.controller.raycastOrigins.topLeft + Vector2.right * (rayHspace * i + player.mMove.controller.collisions.moveAmountOld.x);

            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * rayDir, rayLen, player.mMove.controller.collisionMask);
            Debug.DrawRay(rayOrigin, Vector2.up * rayDir, Color.red);
            
            if (hit)
            {
                result = true;
            }
        }

        return result;
    }

    public override void Process()
    {
        base.Process();

        Player player = mPlayer;
        PlayerStateMachine state = mPlayer.GetStateMachine();
        bool isGround = player.mMove.controller.collisions.below;
        var inputVec = mInput.GetInputVector(true);

        // The down attack keeps its state even though down is held on landing.
        if (player.GetState() == PlayerStateMachine.State.air_downAtk1) return;

        if (!state.IsDash() && !state.IsMellee() && isGround && inputVec.y < 0)
        {
            if (inputVec.x != 0)
            {
                player.SetState(PlayerStateMachine.State.squat_move);
            }
            else
            {
                player.SetState(PlayerStateMachine.State.squat);
            }
        }
    }
}
