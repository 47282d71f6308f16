/*
 * Each frame, while the player is controllable, undamaged, alive and the game is not paused,
 * Process snaps stick input to whole directions. It turns the player to face that way and hands
 * the direction to the movement component. Outside melee it then turns jump presses and releases
 * into movement calls. A jump is refused while down is held or while a solid collider is just
 * above the head. IsAboveCollision does that ceiling check with upward rays that ignore colliders
 * tagged Through.
 */
using UnityEngine;

public class PlayerJump : PlayerAbility
{
    bool mIsJump = false;
    public float Height = 0.1f;
    public float RayLenght = 0.5f;
    public LayerMask mLayerMask;
    string ThroughColliderTag = "Through";

    public override void Input()
    {
        base.Input();
    }

    bool IsAboveCollision()
    {
        Player player = mPlayer;
        bool result = false;
        float rayHspace = player.mMove.controller.GetVerticalRaySpacing();
        // One ray is cast per vertical controller ray, stepping right from the top-left origin by
        // the controller's spacing. Each ray starts Height above the top edge and reaches
        // RayLenght upward.
        for (int i = 0; i < player.mMove.controller.verticalRayCount; i++)
        {
            Vector2 rayOrigin = player.mMove.controller.raycastOrigins.topLeft;
            rayOrigin.y += Height;
            rayOrigin += Vector2.right * (rayHspace * i);

            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up, RayLenght, mLayerMask);
            Debug.DrawRay(rayOrigin, Vector2.up * RayLenght, Color.cyan);

            if (hit)
            {
                // Colliders tagged Through never count as a ceiling; any other hit makes the
                // result true.
                if (hit.transform.tag == ThroughColliderTag)
                {
                    continue;
                }
                result = true;
            }
        }

        return result;
    }

    public override void Process()
    {
        Player player = mPlayer;
        if (!player.IsControll()) return;
        if (player.GetState() == PlayerStateMachine.State.damage) return;
        if (GameManager.Ins.mIsPause) return;
        if (player.IsDeath()) return;


        Vector2 dir = mInput.GetInputVector(true);

        // Horizontal input becomes -1, 0 or 1 with a 0.01 dead zone. For example, 0.3 becomes 1
        // and 0.005 becomes 0.
        if (dir.x >= 0.01f) dir.x = 1;
        else if (dir.x <= -0.01f) dir.x = -1;
        else dir.x = 0;

        // Vertical input snaps only past ±0.1, so a value such as 0.05 passes through unchanged.
        if (dir.y >= 0.1f)
        {
            dir.y = 1;
        }

        if (dir.y <= -0.1f)
        {
            dir.y = -1;
        }

        // Facing is not updated while wall sliding, meleeing, air attacking or playing the damage
        // animation.
        if (dir.x != 0)
        {
            if (!mMove.mWallSliding)
            {
                if (!player.GetStateMachine().IsMellee() &&
                    !player.GetStateMachine().IsAirAtk() &&
                    !player.IsAnime("damage"))
                {
                    mInput.SetCharDirect(dir);
                }

            }
        }

        // Both branches pass the same direction on, but only the non-melee branch processes
        // jumping.
        if (player.GetStateMachine().IsMellee())
        {
            mMove.SetDirectionalInput(dir);
        }
        else
        {
            mMove.SetDirectionalInput(dir);
            // A release still ends the jump when one of the returns below skips its branch.
            if (mInput.IsButtonUpJump(true)) mIsJump = false;
            // The raw input is read again here, so any downward tilt, even a small one, skips
            // jumping for this frame.
            if( mInput.GetInputVector(true).y < 0 )
            {
                return;
            }

            if( IsAboveCollision() )
            {
                return;
            }

            // OnJumpInputDown is called on every frame that IsButtonJump reports true. mIsJump
            // limits the switch to the jump state to once per press, and a dash also blocks that
            // switch.
            if (mInput.IsButtonJump(true))
            {
                // Squat states ignore jump presses.
                if( player.GetState() == PlayerStateMachine.State.squat)
                {
                    return;
                }

                if (player.GetState() == PlayerStateMachine.State.squat_move )
                {
                    return;
                }

                mMove.OnJumpInputDown();
                if (!player.GetStateMachine().IsDash() && !mIsJump)
                {
                    mIsJump = true;
                    player.SetState(PlayerStateMachine.State.jump);
                }
            }

            if (mInput.IsButtonUpJump(true))
            {
                if (player.GetState() == PlayerStateMachine.State.squat)
                {
                    return;
                }

                if (player.GetState() == PlayerStateMachine.State.squat_move)
                {
                    return;
                }

                // Letting go of jump calls OnJumpInputUp and clears mIsJump, so the next press can
                // set the jump state again.
                mMove.OnJumpInputUp();
                mIsJump = false;

           
            }
        }

    }
}
