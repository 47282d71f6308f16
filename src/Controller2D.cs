using UnityEngine;

public class Controller2D : RaycastController
{

    public float fallingThroughPlatformResetTimer = 0.1f; // The floating point value here should be kept high
                                                          // It represents the delay between fall-throughs
                                                          // Low values cause very rapid set and reset cycles, which could cause controller crashes


    float maxClimbAngle = 60;
    float maxDescendAngle = 60;

    public bool IsLandingThrough;
    public CollisionInfo collisions;
    [HideInInspector]
    public Vector2 playerInput;
    public bool mIsMovingFoor;
    Vector3 mOldPos = new Vector3(0, 0, 0);
    float ThroughPlatformCnt;

    public float GetSkinWidth()
    {
        return skinWidth;
    }
    public float GetVerticalRaySpacing()
    {
        return verticalRaySpacing;
    }


    public override void Start()
    {
        base.Start();
        collisions.faceDir = 1;

        var position = transform.position;
        position.z = 0;
        transform.position = position;
    }

    /*
     * HorizontalおよびVertical衝突が発生すると
     * collisions.above / below / left または right がtrueに設定されます
     * 
     * 移動ベクトルがslopeの上または下にある場合、次のようにします
     * collisions.descendingSlopeもしくは
     * collisions.climbingSlopeもしくは
     * collisions.slopeAngleへの角度 が設定されます
     * 
     * collisions.oldSlopeAngleは角度を保持し、
     * 移動後にCollisionsが     リセットされると帯に接続されます
     *  
     */
    public void Move(Vector2 moveAmount, bool standingOnPlatform = false)
    {
        Move(moveAmount, Vector2.zero, standingOnPlatform);
    }

    public void Move(Vector2 moveAmount, Vector2 input, bool standingOnPlatform = false)
    {
        mOldPos = transform.position;
        UpdateRaycastOrigins();
        collisions.Reset();
        collisions.moveAmountOld = moveAmount;
        playerInput = input;

        if (moveAmount.x != 0)
        {
            collisions.faceDir = (int)Mathf.Sign(moveAmount.x);
        }
        if (moveAmount.y < 0)
        {
            DescendSlope(ref moveAmount);
        }

        HorizontalCollisions(ref moveAmount);

        OneStepCollisions(ref moveAmount);

        if (moveAmount.y != 0)
        {
            VerticalCollisions(ref moveAmount);
        }
        transform.Translate(moveAmount);

        if (standingOnPlatform)
        {
            collisions.below = true;
        }

    }
    void OneStepCollisions(ref Vector2 moveAmount)
    {
        float directionX = collisions.faceDir;
        Vector2 rayDirection = new Vector2(0, -1);
        Vector2 charPos = this.transform.position;
        charPos.x += directionX * coll.bounds.size.x * 1.2f;
        if (Physics2D.Raycast(charPos, rayDirection, 0.1f, collisionMask))
        {
            collisions.oneStepBelow = true;
        }
        else
        {
            collisions.oneStepBelow = false;
        }

    }

    void HorizontalCollisions(ref Vector2 moveAmount)
    {
        float directionX = collisions.faceDir;
        float rayLength = Mathf.Abs(moveAmount.x) + skinWidth;

        if (Mathf.Abs(moveAmount.x) < skinWidth)
        {
            rayLength = 0.02f;
        }

        for (int i = 0; i < horizontalRayCount; i++)
        {
            Vector2 rayOrigin = (directionX == -1) ? raycastOrigins.bottomLeft : raycastOrigins.bottomRight;
            rayOrigin += Vector2.up * (horizontalRaySpacing * i);
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.right * directionX, rayLength, collisionMask);

            if (hit)
            {

                if (hit.distance == 0)
                {
                    continue;
                }

                float slopeAngle = Vector2.Angle(hit.normal, Vector2.up);
#if UNITY_EDITOR
                Debug.DrawLine(rayOrigin, hit.point, Color.yellow);
#endif

                if (i == 0 && slopeAngle <= maxClimbAngle)
                {

                    if (collisions.descendingSlope)
                    {
                        collisions.descendingSlope = false;
                        moveAmount = collisions.moveAmountOld;
                    }

                    float distanceToSlopeStart = 0;
                    if (slopeAngle != collisions.slopeAngleOld)
                    {
                        distanceToSlopeStart = hit.distance - skinWidth;
                        moveAmount.x -= distanceToSlopeStart * directionX;
                    }

                    ClimbSlope(ref moveAmount, slopeAngle);
                    moveAmount.x += distanceToSlopeStart * directionX;
                }// i == 0


                if (!collisions.climbingSlope || slopeAngle > maxClimbAngle)
                {
                    moveAmount.x = (hit.distance - skinWidth) * directionX;
                    rayLength = hit.distance;

                    if (collisions.climbingSlope)
                    {
                        moveAmount.y = Mathf.Tan(collisions.slopeAngle * Mathf.Deg2Rad) * Mathf.Abs(moveAmount.x);
                    }

                    collisions.left = directionX == -1;
                    collisions.right = directionX == 1;
                }

            } //hit
        }// for(i)
    }

    void ClimbSlope(ref Vector2 moveAmount, float slopeAngle)
    {
        float moveDistance = Mathf.Abs(moveAmount.x);
        float climbmoveAmountY = Mathf.Sin(slopeAngle * Mathf.Deg2Rad) * moveDistance;

        if (moveAmount.y <= climbmoveAmountY)
        {
            moveAmount.y = climbmoveAmountY;
            moveAmount.x = Mathf.Cos(slopeAngle * Mathf.Deg2Rad) * moveDistance * Mathf.Sign(moveAmount.x);
            collisions.below = true;
            collisions.climbingSlope = true;
            collisions.slopeAngle = slopeAngle;
        }//if slopeAngle
    }

    void DescendSlope(ref Vector2 moveAmount)
    {
        float directionX = Mathf.Sign(moveAmount.x);
        Vector2 rayOrigin = (directionX == -1) ? raycastOrigins.bottomRight : raycastOrigins.bottomLeft;
        RaycastHit2D hit = Physics2D.Raycast(rayOrigin, -Vector2.up, Mathf.Infinity, collisionMask);

        if (hit)
        {
            float slopeAngle = Vector2.Angle(hit.normal, Vector2.up);

            if (slopeAngle != 0 && slopeAngle <= maxDescendAngle)
            {
                if (Mathf.Sign(hit.normal.x) == directionX)
                {
                    if (hit.distance - skinWidth <= Mathf.Tan(slopeAngle * Mathf.Deg2Rad) * Mathf.Abs(moveAmount.x))
                    {
                        float moveDistance = Mathf.Abs(moveAmount.x);
                        float descendmoveAmountY = Mathf.Sin(slopeAngle * Mathf.Deg2Rad) * moveDistance;
                        moveAmount.x = Mathf.Cos(slopeAngle * Mathf.Deg2Rad) * moveDistance * Mathf.Sign(moveAmount.x);
                        moveAmount.y -= descendmoveAmountY;
                        collisions.slopeAngle = slopeAngle;
                        collisions.descendingSlope = true;
                        collisions.below = true;
                    } // if distance

                }// if Math.Sign

            } // if slopeAngle and maxDescentAngle

        } // if ray
    }

    void VerticalCollisions(ref Vector2 moveAmount)
    {
        float directionY = Mathf.Sign(moveAmount.y);
        float rayLength = Mathf.Abs(moveAmount.y) + skinWidth;
        ThroughPlatformCnt -= Time.deltaTime;
        if (ThroughPlatformCnt <= 0)
        {
            collisions.fallingThroughPlatform = false;
        }

        for (int i = 0; i < verticalRayCount; i++)
        {
            Vector2 rayOrigin = (directionY == -1) ? raycastOrigins.bottomLeft : raycastOrigins.topLeft;
            rayOrigin += Vector2.right * (verticalRaySpacing * i + moveAmount.x);
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * directionY, rayLength, collisionMask);

            if (hit)
            {
                if (hit.collider.tag == "Through")
                {
                    if (directionY == 1 || hit.distance == 0)
                    {
                        IsLandingThrough = false;
                        continue;
                    }
                    if (collisions.fallingThroughPlatform)
                    {
                        IsLandingThrough = false;
                        continue;
                    }
                    //スルー床に触れた状態
                    IsLandingThrough = true;

                    var input = GameManager.Ins.mInput;

                    //下ボタンが押されているか
                    bool isJumpDownThrough = false;
                    if (input.GetInputVector(true).y < 0 && input.IsButtonJump(true))
                    {
                        isJumpDownThrough = true;
                    }


                    if (
                        this.gameObject.tag == "Player" &&
                        isJumpDownThrough == true &&
                        !GameManager.Ins.mPlayer.GetStateMachine().IsMellee()
                        )
                    {
                        ThroughPlatformCnt = 1.0f;
                        collisions.fallingThroughPlatform = true;
                        Invoke("ResetFallingThroughPlatform", fallingThroughPlatformResetTimer);
                        continue;
                    }
                }

                moveAmount.y = (hit.distance - skinWidth) * directionY;
                rayLength = hit.distance;
                collisions.above = directionY == 1;
                collisions.below = directionY == -1;

                float slopeAngle = Vector2.Angle(hit.normal, Vector2.up);

                if (collisions.climbingSlope)
                {
                    moveAmount.x = moveAmount.y / Mathf.Tan(collisions.slopeAngle * Mathf.Deg2Rad) * Mathf.Sign(moveAmount.x);
                }
                else if (slopeAngle > maxClimbAngle && directionY == -1)
                {
                    moveAmount.x += (hit.normal + Vector2.down).x * skinWidth;

                    collisions.slideSlope = true;
                    collisions.below = false;
                }
                else
                {
                    collisions.slideSlope = false;
                    collisions.below = directionY == -1;
                }

            }
        }

        if (collisions.climbingSlope)
        {
            float directionX = Mathf.Sign(moveAmount.x);
            rayLength = Mathf.Abs(moveAmount.x) + skinWidth;
            Vector2 rayOrigin = ((directionX == -1) ? raycastOrigins.bottomLeft : raycastOrigins.bottomRight) + Vector2.up * moveAmount.y;
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.right * directionX, rayLength, collisionMask);

            if (hit)
            {
                float slopeAngle = Vector2.Angle(hit.normal, Vector2.up);

                if (slopeAngle != collisions.slopeAngle)
                {
                    moveAmount.x = (hit.distance - skinWidth) * directionX;
                    collisions.slopeAngle = slopeAngle;
                }
            }

        }

    }



    public Vector2 GetFrontVec()
    {
        return collisions.moveAmountOld;
    }

    void ResetFallingThroughPlatform()
    {
        collisions.fallingThroughPlatform = false;
    }

    public struct CollisionInfo
    {
        public bool above, below;
        public bool left, right;
        public bool oldLeft, oldRight;
        public bool oneStepBelow;
        public bool climbingSlope;
        public bool descendingSlope;
        public bool slideSlope;

        public float slopeAngle, slopeAngleOld;
        public Vector2 moveAmountOld;
        public int faceDir;
        public bool fallingThroughPlatform;
        public void Reset()
        {
            above = below = false;
            left = right = false;
            climbingSlope = false;
            descendingSlope = false;

            slopeAngleOld = slopeAngle;
            slopeAngle = 0;
        }
    }

}
