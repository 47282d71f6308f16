/*
 * Moves the player as a 2D platformer body whose velocity is integrated by hand and passed to
 * Controller2D for collision. Each Update runs CalculateVelocity, which applies input, dash, melee
 * and lock rules plus gravity and may switch between run and wait. It then calls controller.Move
 * with the frame's displacement and reacts to the collision flags. Landing resets the coyote timer
 * and may set wait, ceiling or floor contact zeroes vertical speed, and falling through the air
 * sets fall. Other components drive it through SetDirectionalInput, the jump methods, SetDashDir
 * and the velocity setters.
 */
using UnityEngine;

[RequireComponent(typeof(Controller2D))]
public class PlayerMove : MonoBehaviour
{
    float maxJumpHeight = 0.8f;
    float minJumpHeight = 0.03f;
    float timeToJumpApex = .4f;
    /// <summary>
    /// These are SmoothDamp smoothing times, not forces: a larger value makes horizontal speed
    /// approach its target more slowly. DefaltFriction sets ground smoothing to 0.07, not the
    /// starting 0.5.
    /// </summary>
    float mAirFriction = 0.05f;
    float mGroundFriction = 0.5f;
    float moveSpeed = 1.3f;

    /// <summary>
    /// Coyote window in seconds. mJumpCanTime resets to this on landing and counts down while
    /// airborne, so a jump is still accepted for up to 0.5 s after leaving a ledge.
    /// </summary>
    float COYOTE = 0.5f;
    float mJumpCanTime = 0.5f;

    float mFreazeCnt = 0;
    bool mIsFreaze = false;

    public float gravity;
    float mInitGravity;
    float maxJumpVelocity;
    float minJumpVelocity;
    float mDashDir;
    bool mIsMoveLock = false;
    public bool canDoubleJump;
    Vector2 mPreVelocity = Vector2.zero;
    Vector3 velocity;
    float velocityXSmoothing;

    public Controller2D controller;

    Vector2 directionalInput;
    public bool mWallSliding;
    int wallDirX;
    float timeToWallUnstick;
    /// <summary>
    /// Timer set by SetVelocity(value, time); CalculateVelocity counts it down to 0, and
    /// IsDamageTimeZero reports when it has run out.
    /// </summary>
    float mStopTime;
    Player mPlayer;

    PlayerInputManger mInput;

    GameObject mFallEff;
    GameObject mJumpEff;

    public void ResetMoveSpeed()
    {
        DefaltFriction();
        moveSpeed = 1.3f;
    }

    public void SetMoveSpeed(float speed)
    {
        moveSpeed = speed;
    }

    public void SetMoveLock(bool f)
    {
        mIsMoveLock = f;
    }

    public bool GetMoveLock()
    {
        return mIsMoveLock;
    }

    public void DefaltFriction()
    {
        mAirFriction = 0.05f;
        mGroundFriction = 0.07f;

    }

    /// <summary>
    /// A zero smoothing time lets SmoothDamp reach the dash speed almost at once.
    /// </summary>
    public void DashFriction()
    {
        mGroundFriction = 0f;
        mAirFriction = 0f;
    }

    public bool IsGround()
    {
        return controller.collisions.below;
    }

    public bool IsDamageTimeZero()
    {
        if (mStopTime > 0)
        {
            return false;

        }

        return true;
    }

    public void InitGrav()
    {
        gravity = mInitGravity;
    }

    public bool IsHitDoor;

    public bool mIsStayAir;
    /// <summary>
    /// Hover: gravity drops to a tenth (-1 with the default values), move speed halves and vertical
    /// speed is cleared. Ceiling or floor contact clears mIsStayAir in Update, but gravity and
    /// speed stay changed until InitGrav and ResetMoveSpeed are called.
    /// </summary>
    public void StayAir()
    {
        mIsStayAir = true;
        gravity = mInitGravity * 0.1f;
        moveSpeed *= 0.5f;
        velocity.y = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        mPlayer = GetComponent<Player>();
        controller = GetComponent<Controller2D>();

        // Worked values: gravity = -(2 × 0.8) / 0.4² = -10, maxJumpVelocity = 10 × 0.4 = 4,
        // minJumpVelocity = √(2 × 10 × 0.03) ≈ 0.77.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        // Kept so InitGrav can restore gravity after a dash, hover or lock has changed it.
        mInitGravity = gravity;

        maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        minJumpVelocity = Mathf.Sqrt(2 * Mathf.Abs(gravity) * minJumpHeight);

        mInput = GetComponent<PlayerInputManger>();

        mFallEff = Resources.Load("Pref/effect/FallEff") as GameObject;
        mJumpEff = Resources.Load("Pref/effect/jumpEff") as GameObject;
    }




    private void FixedUpdate()
    {
        if (mIsFreaze == true)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this countdown
            // advances per physics step.
            mFreazeCnt -= Time.deltaTime;
            if (mFreazeCnt <= 0)
            {
                mIsFreaze = false;
            }
        }
    }
    bool oldBelowFlag = false;
    Vector3 oldPos = Vector3.zero;


    // Update is called once per frame
    void Update()
    {
        if (GameManager.Ins != null && GameManager.Ins.mIsPause)
            return;

        Player player = GameManager.Ins.mPlayer;
        if (player.IsDeath())
            return;

        oldPos = transform.position;

        CalculateVelocity();

        controller.Move(velocity * Time.deltaTime, directionalInput);

        // Landing edge: runs only on the first grounded frame after being airborne.
        if (oldBelowFlag == false && controller.collisions.below == true)
        {
            mJumpCanTime = COYOTE;

            if (player.GetStateMachine().GetState() != PlayerStateMachine.State.damage &&
            player.GetStateMachine().GetState() != (PlayerStateMachine.State.kunai_wrap))
            {
                // Returning here skips the oldBelowFlag update below, so during the down attack
                // this landing branch repeats on each grounded frame and vertical speed is not
                // zeroed.
                if (player.GetStateMachine().GetState() == (PlayerStateMachine.State.air_downAtk1))
                    return;
                Destroy(Util.Instans(mFallEff, this.transform.position), 1.0f);
                player.SetState(PlayerStateMachine.State.wait);
            }
        }

        oldBelowFlag = controller.collisions.below;

        if (controller.collisions.below == false)
        {
            mJumpCanTime -= Time.deltaTime;
        }

        // Contact above or below clears vertical speed, so gravity does not build up while
        // standing and a head bump ends the rise.
        if (controller.collisions.above || controller.collisions.below)
        {
            if (player.GetState() == PlayerStateMachine.State.air_downAtk1)
                return;
            if (player.GetState() == (PlayerStateMachine.State.fall))
            {
                player.SetState(PlayerStateMachine.State.wait);
            }
            velocity.y = 0;
            mIsStayAir = false;
        }
        else
        {
            // Sets fall only while moving down and when no dash, melee, damage, air attack or
            // listed special state is active.
            if (player.GetStateMachine().IsDash() == false &&
            player.GetStateMachine().IsMellee() == false &&
                player.GetStateMachine().GetState() != PlayerStateMachine.State.damage &&
                player.GetStateMachine().IsAirAtk() == false &&
                player.GetStateMachine().GetState() != (PlayerStateMachine.State.kunai_wrap) &&
                player.GetStateMachine().GetState() != (PlayerStateMachine.State.kunai_throw) &&
                player.GetStateMachine().GetState() != (PlayerStateMachine.State.air_downAtk1) &&
                player.GetStateMachine().GetState() != (PlayerStateMachine.State.up_atk) &&
                (velocity.y < 0))
            {
                player.SetState(PlayerStateMachine.State.fall);
            }
        }
    }

    public void SetDirectionalInput(Vector2 input)
    {
        directionalInput = input;
    }

    public Vector2 GetDirInput()
    {
        return directionalInput;
    }

    public void OnJumpInputDown()
    {
        // Allowed when grounded or inside the coyote window; clearing mJumpCanTime stops a second
        // jump from using the leftover window.
        if (controller.collisions.below == true || mJumpCanTime > 0)
        {
            mJumpCanTime = 0;
            Destroy(Util.Instans(mJumpEff, transform.position), 1.0f);
            velocity.y = maxJumpVelocity;
            SoundManager.Ins.Jump();
        }
    }

    public void OnJumpInputUp()
    {
        // Releasing jump early caps upward speed, so 3 drops to about 0.77 with the default
        // values; slower speeds, falling included, are unchanged.
        if (velocity.y > minJumpVelocity)
        {
            velocity.y = minJumpVelocity;
        }
    }

    /// <summary>
    /// Uses horizontal input as the dash direction and falls back to the player's facing when it is
    /// zero, then turns the sprite that way. It also sets speed 3 and zero smoothing, which
    /// ResetMoveSpeed undoes.
    /// </summary>
    public void SetDashDir(bool animHide = true)
    {
        SetMoveSpeed(3.0f);
        DashFriction();

        mDashDir = directionalInput.x;
        if (mDashDir == 0 &&
            directionalInput.x == 0)
        {
            mDashDir = GameManager.Ins.mPlayer.GetLookAt();
        }

        mPlayer.mInput.SetCharDirect(new Vector2(mDashDir, 0));
    }

    /// <summary>
    /// True only when grounded and no dash, melee, squat, air attack, down attack, up attack, throw
    /// or damage state is active; CalculateVelocity runs the same test inline.
    /// </summary>
    bool IsRunStart(PlayerStateMachine stateMachine)
    {
        PlayerStateMachine.State state = stateMachine.GetState();
        bool result = false;

        if (stateMachine.IsDash() == false &&
                                    stateMachine.IsMellee() == false &&
                                    stateMachine.IsSquat() == false &&
                                    (state != (PlayerStateMachine.State.air_atk)) &&
                                    state != PlayerStateMachine.State.damage &&
                                    (state != (PlayerStateMachine.State.air_downAtk1)) &&
                                    state != (PlayerStateMachine.State.up_atk) &&
                                    state != (PlayerStateMachine.State.kunai_throw) &&
                                    IsGround() == true)
        {
            result = true;
        }

        return result;
    }

    void CalculateVelocity()
    {

        // Target horizontal speed before overrides, e.g. full right input 1 × 1.3 = 1.3.
        float tempmoveSpeed = directionalInput.x * moveSpeed;

        Player player = mPlayer;

        PlayerStateMachine stateMachine = player.GetStateMachine();
        PlayerStateMachine.State state = stateMachine.GetState();


       
        if (stateMachine.IsDash() == false &&
                                    stateMachine.IsMellee() == false &&
                                    stateMachine.IsSquat() == false &&
                                    (state != (PlayerStateMachine.State.air_atk)) &&
                                    state != PlayerStateMachine.State.damage &&
                                    (state != (PlayerStateMachine.State.air_downAtk1)) &&
                                    state != (PlayerStateMachine.State.up_atk) &&
                                    state != (PlayerStateMachine.State.kunai_throw) &&
                                    IsGround() == true)
        {


            // Any nonzero input starts running. Wait is set only when leaving run, so other
            // grounded states are kept.
            if (tempmoveSpeed != 0)
            {
                player.SetState(PlayerStateMachine.State.run);
            }
            else if (player.GetState() == PlayerStateMachine.State.run)
            {
                player.SetState(PlayerStateMachine.State.wait);
            }
        }

        if (mStopTime > 0)
        {
            mStopTime -= Time.deltaTime;
            if (mStopTime <= 0)
            {
                mStopTime = 0;
            }
        }

        // During a dash the target comes from facing at speed 3, ignoring stick input. When not
        // hovering and falling, gravity is set to 0 so the dash stays level, and it stays 0 until
        // InitGrav runs.
        if (player.GetStateMachine().IsDash() == true)
        {
            SetMoveSpeed(3.0f);
            tempmoveSpeed = player.GetLookAt() * moveSpeed;

            if (mIsStayAir == false && velocity.y < 0)
            {
                gravity = 0;
                velocity.y = 0;
            }
    
           }
        else if (player.GetStateMachine().IsMellee() == true)
        {
            // Melee stops horizontal drive and leaves moveSpeed at 0.5 until something sets it
            // again.
            SetMoveSpeed(0.5f);
            tempmoveSpeed = 0;
        }

        if (stateMachine.GetState() == PlayerStateMachine.State.air_downAtk1)
        {
            velocity.x = 0;
        }
        else if (player.mIsDeath == true || mIsMoveLock == true)
        {
            // On the ground, gravity is still added below, e.g. -10 × 0.016 ≈ -0.16, so a small
            // downward step still reaches the controller. In the air, gravity is zeroed so the
            // body stays in place.
            velocity.x = 0;
            velocity.y = 0;
            if (IsGround() == false)
                gravity = 0;
        }
        else if (player.IsAnime("damage") == true)
        {
            // The target equals the current speed, so knockback speed carries through the damage
            // animation instead of being steered by input.
            velocity.x = Mathf.SmoothDamp(velocity.x, velocity.x, ref velocityXSmoothing, (controller.collisions.below) ? 0.1f : 0.1f);
        }
        else
        {
            velocity.x = Mathf.SmoothDamp(velocity.x, tempmoveSpeed, ref velocityXSmoothing, (controller.collisions.below) ? mGroundFriction : mAirFriction);
        }

        if (controller.collisions.slideSlope == true)
        {
            velocity.y = -5;
        }
        else
        {
            velocity.y += gravity * Time.deltaTime;
        }


    }

    public void Freaze(float fleazeSec)
    {
        mIsFreaze = true;
        mFreazeCnt = fleazeSec;
    }

    /// <summary>
    /// Types 0 and 1 set 1.5 and type 2 sets 3.0 in the facing direction with zero vertical speed;
    /// any other value leaves velocity unchanged.
    /// </summary>
    public void AniemeSetVelocity(int type)
    {
        Player player = GameManager.Ins.mPlayer;
        switch (type)
        {
            case 0:
                {
                    velocity = new Vector2(1.5f * player.GetLookAt(), 0);
                }
                break;
            case 1:
                {
                    velocity = new Vector2(1.5f * player.GetLookAt(), 0);
                }
                break;
            case 2:
                {
                    velocity = new Vector2(3.0f * player.GetLookAt(), 0);
                }
                break;
        }
    }

    public void AddVelocity(Vector3 value)
    {
        velocity += value;
    }

    public void SetVelocity(Vector3 value)
    {
        velocity = value;
    }

    /// <summary>
    /// Replaces velocity and starts the stop timer.
    /// </summary>
    public void SetVelocity(Vector3 value, float stropTime)
    {
        velocity = value;
        mStopTime = stropTime;
    }

    public Vector3 GetVelocity(bool animHide = true)
    {
        return velocity;
    }

    public float GetMove(bool animHide = true)
    {
        return directionalInput.x * moveSpeed;
    }

    public float GetMoveSpeed(bool animHide = true)
    {
        return moveSpeed;
    }


    public Vector3 GetFrontPos()
    {
        Vector3 localPos = new Vector3(controller.GetFrontVec().normalized.x * 0.7f, controller.GetFrontVec().normalized.y * 0.7f, 0);
        return this.transform.position + localPos;
    }
}
