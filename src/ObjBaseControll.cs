/*
 * Base behaviour for a body moved by a Controller2D. Each frame, unless grabbed, it runs the
 * subclass hook ChildUpdate and drops from Shoot back to Def once nearly still. It then damps
 * horizontal speed, adds gravity and moves through the controller. The controller is looked up
 * lazily, so a frame where it is missing only fetches it and does not move.
 */
using UnityEngine;

public class ObjBaseControll : MonoBehaviour
{
    protected const float initDamageSec = 1f;

    protected float gravity;
    protected float maxJumpVelocity;

    protected Vector3 velocity;
    protected float velocityXSmoothing;
    protected Controller2D controller;
    protected Vector2 directionalInput;

    [SerializeField]
    protected float mAirFriction = 0.2f;
    [SerializeField]
    protected float mGroundFriction = 0.1f;
    [SerializeField]
    protected float mMoveSpeed = 1;
    [SerializeField]
    protected float mDamageSec = 2f;

    public enum State
    {
        Def,
        Grab,
        Shoot,
    }
    public State mState;

    void Update()
    {
        // A grabbed object skips its own update entirely, including ChildUpdate and all movement,
        // until Put sets the state back to Def.
        if (mState == State.Grab) return;

        ChildUpdate();

        if (mState == State.Shoot)
        {
            // Both axes must be within 0.01 units per second of zero before a thrown object counts
            // as settled.
            if (Mathf.Abs(velocity.x) <= 0.01 &&
                Mathf.Abs(velocity.y) <= 0.01)
            {
                mState = State.Def;
                gameObject.layer = 22;
            }

        }

        if (controller != null)
        {
            controller.CalculateRaySpacing();

            CalculateVelocity();
            controller.Move(velocity * Time.deltaTime, directionalInput, false);
        }
        else
        {
            controller = GetComponent<Controller2D>();
            Debug.Log(controller);
        }

    }

    protected void CalculateVelocity()
    {
        // Horizontal speed eases toward zero with a 0.4 s smoothing time, while vertical speed
        // keeps accumulating gravity with no cap.
        velocity.x = Mathf.SmoothDamp(velocity.x, 0, ref velocityXSmoothing, .1f * 4);
        velocity.y += gravity * Time.deltaTime;
    }

    public virtual bool Damage(Player.AtkType atkType)
    {
        return true;
    }

    public void Put()
    {
        mState = State.Def;
    }

    public virtual void Throw(Vector2 vec)
    {

    }

    public void SetVelocity(Vector3 value)
    {
        velocity = value;
    }

    protected virtual void Action()
    {

    }

    protected virtual void ChildUpdate()
    {

    }

}
