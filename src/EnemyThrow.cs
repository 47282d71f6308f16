/*
 * A ranged enemy that waits for the player to be detected. In Find it turns toward the player and
 * counts down its attack timer. When grounded with the "wait" animation playing, it starts a
 * wind-up lasting mAtkSpeed seconds at animator speed mAnimeSpeed. After the wind-up the attack
 * trigger fires, and the public Shot spawns a scythe on a parabolic path from the "shotPos" child.
 * Damage holds it for mDamageSec, then re-enables damage collision and resets both timers.
 */
using UnityEngine;
public class EnemyThrow : EnemyControll
{
    private void Awake()
    {
        SetUp(EnemyManager.EType.Throw);
        mAtk = 1;
        mMass = 1;
        mMoveSpeed = 1f;
        mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
        Init();
    }

    protected override void AIUpdate()
    {
        switch (mState)
        {
            case State.Default:
                {
                    if (mPlayerSearch.mIsSearch == true)
                    {
                        mState = State.Find;
                    }
                }
                break;
            case State.Find:
                {
                    PlayerSetDirGetDir();
                    // This countdown runs on every Find frame, not only while the wait animation
                    // plays, so the timer may already be spent when "wait" comes back.
                    mAtkWaitTime -= Time.deltaTime;
                    SetDirectionalInput(Vector2.zero);
                    if (IsAnime("wait"))
                    {
                        if (mAtkWaitTime <= 0)
                        {
                            if (controller.collisions.below)
                            {
                                mState = State.PreparaAtk;
                                // Nothing in this class resets the animator speed, so mAnimeSpeed
                                // stays in effect after the throw.
                                mAnim.speed = mAnimeSpeed;
                                mPreAtkSec = mAtkSpeed;
                                mAnim.SetBool("IsPreAtk", true);
                            }
                        }
                    }
                }
                break;
            case State.PreparaAtk:
                {
                    mPreAtkSec -= Time.deltaTime;
                    if (mPreAtkSec <= 0)
                    {
                        mAnim.SetBool("IsPreAtk", false);
                        mAnim.SetTrigger("IsAtk");
                        mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                        ResetAtkWaitTime();
                        mState = State.Atk;
                    }
                }
                break;
            case State.Atk:
                {
                    if (IsAnime("atk") == false)
                    {
                        mState = State.Default;
                    }
                }
                break;
            case State.Damage:
                {
                    SetDirectionalInput(Vector2.zero);
                    // Counts down mDamageSec. When it runs out, damage collision is re-enabled and
                    // both attack timers are reset before returning to Default.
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
            case State.Search:
            case State.Jump:
            case State.Death:
            default:
                break;
        }
    }
    ///アニメ時間で呼び出し
    public void Shot()
    {
        SoundManager.Ins.SE_Play(45);
        // Requires a child named "shotPos". The scythe takes this enemy's scale as its facing and
        // the four power fields as its throw bounds, and it is destroyed after mBulletLife
        // seconds.
        GameObject scythe = Util.Instans(EnemyManager.Ins.mAtkItemScythe, transform.Find("shotPos").transform.position);
        scythe.GetComponent<EnemyBulletCustom>().Setup(EnemyBulletCustom.BulletType.Parabora, transform.localScale, minThrowPowerX, maxThrowPowerX, minThrowPowerY, maxThrowPowerY);
        scythe.transform.localScale = transform.localScale;
        Destroy(scythe, mBulletLife);
    }

    /// <summary>
    /// Unity's Range attribute shows these as 0–0.1 inspector sliders. They are passed to the
    /// scythe as the minimum and maximum X and Y throw power.
    /// </summary>
    [Range(0.0f, 0.1f)] public float minThrowPowerX = 0;
    [Range(0.0f, 0.1f)] public float maxThrowPowerX = 0;
    [Range(0.0f, 0.1f)] public float minThrowPowerY = 0;
    [Range(0.0f, 0.1f)] public float maxThrowPowerY = 0;

    /// <summary>
    /// Used as the wind-up length in seconds: Find copies it into mPreAtkSec.
    /// </summary>
    public float mAtkSpeed = 1f;
    /// <summary>
    /// Animator playback speed applied when the wind-up starts.
    /// </summary>
    public float mAnimeSpeed = 1f;
    public float mBulletLife=5f;
}
