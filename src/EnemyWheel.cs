/*
 * A rolling enemy that waits in place with its starting gravity restored until the player is
 * detected. It then locks a direction from TargetDir and rolls that way. Damage holds it for
 * mDamageSec before it returns to Default.
 */
using UnityEngine;

public class EnemyWheel : EnemyControll
{
    float mAtkDir;

    private void Start()
    {
        Init();
        SetUp(EnemyManager.EType.Wheel);
    }

    protected override void ShootChildFunc()
    {
        // Sets the damage animation flag whenever this base-class hook runs.
        mAnim.SetBool("IsDamage", true);
    }
    protected override void AIUpdate()
    {
        switch (mState)
        {
            case State.Default:
                {
                    SetDirectionalInput(Vector2.zero);
                    gravity = mInitGravity;
                    if (mPlayerSearch.mIsSearch == true)
                    {
                        mAtkDir = TargetDir();
                        mState = State.Atk;
                    }
                }
                break;
            case State.Atk:
                {
                    // Rewrites the velocity each frame with x = 2 × mAtkDir and the current y, so
                    // only the vertical part carries over.
                    SetVelocity(new Vector3(mAtkDir * 2, velocity.y, 0));
                }
                break;
            case State.Damage:
                {
                    SetDirectionalInput(Vector2.zero);
                    mDamageSec -= Time.deltaTime;
                    if (mDamageSec <= 0)
                    {
                        mAnim.SetBool("IsDamage", false);
                        SetDamageCollition(true);
                        ResetAtkWaitTime();
                        ResetPreAtkTime();
                        mState = State.Default;
                    }
                }

                break;
        }
    }

}
