/*
 * Drives a patrolling enemy through a state machine run by AIUpdate. Awake sets attack data and
 * captures two patrol bounds from child transforms. Default picks a horizontal direction and moves
 * to Find, where the enemy walks and turns at walls and ledges or outside the bounds, depending on
 * mEyeMoveMode. Damage holds input until its timer ends, then returns to Default.
 */
using UnityEngine;

public class EnemyAILeftRight : EnemyControll
{
    [Header("左右移動目玉範囲")]
    public EyeMode mEyeMoveMode;
    public Vector3 mLeftSidePos;
    public Vector3 mRightSidePos;
    public enum EyeMode
    {
        LeftRight,
        Range
    }
    private Vector2 mPlayerDir = Vector2.zero;
    private void Awake()
    {
        SetUp(EnemyManager.EType.LeftRight);

        mAtk = 1;
        mMass = 1.0f;
        mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
        Init();
        // Read once in world space, so these overwrite Inspector values and the bounds stay fixed
        // while the enemy moves.
        mLeftSidePos = transform.Find("leftPos").transform.position;
        mRightSidePos = transform.Find("rightPos").transform.position;
    }


    protected override void AIUpdate()
    {
        Debug.DrawLine(mLeftSidePos, mRightSidePos, Color.white);
        switch (mState)
        {
            case State.Default:
                SetDirectionalInput(Vector2.zero);
                // Only x steers; y starts at 1 and flips sign with x on every turn.
                mPlayerDir = new Vector2(PlayerSetDirGetDir(), 1);
                PlayerSetDirGetDir();
                mState = State.Find;
                break;
            case State.Find:
                SetDirectionalInput(mPlayerDir);
                switch (mEyeMoveMode)
                {
                    case EyeMode.LeftRight:
                        {
                            // Keeps walking while neither side is blocked and ground lies one step
                            // below; a wall or ledge makes it turn.
                            if (!controller.collisions.right && !controller.collisions.left &&
                                controller.collisions.oneStepBelow)
                            {
                                return;
                            }

                            // Negates both components, e.g. (1, 1) becomes (-1, -1).
                            mPlayerDir *= -1;
                            SetCharDirect((int)mPlayerDir.x);
                            AddVelocity(mPlayerDir);
                        }
                        break;
                    case EyeMode.Range:
                        Vector3 pos = transform.position;
                        // Inclusive bounds: reaching the boundary exactly does not trigger a turn.
                        // Outside them it turns only while it still heads away from the range.
                        if (mLeftSidePos.x <= pos.x && mRightSidePos.x >= pos.x ||
                            (pos.x < mLeftSidePos.x) == (mPlayerDir.x > 0))
                        {
                            // With left 0, right 10, x 12 and heading -1, both sides are false, so
                            // it keeps walking back; heading +1, it turns.
                            return;
                        }
                        mPlayerDir *= -1;
                        SetCharDirect((int)mPlayerDir.x);
                        AddVelocity(mPlayerDir);
                        break;
                    default:
                        break;
                }
                break;
            case State.Damage:
                SetDirectionalInput(Vector2.zero);
                // Recovery runs on the first frame the timer reaches zero or less.
                mDamageSec -= Time.deltaTime;
                if (mDamageSec <= 0)
                {
                    mAnim.SetBool("IsDamage", false);
                    SetDamageCollition(true);
                    ResetAtkWaitTime();
                    ResetPreAtkTime();
                    mState = State.Default;
                }
                break;
            default:
                break;
        }
    }
}
