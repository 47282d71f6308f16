/*
 * Boar enemy that charges at the player. It rests in Wait until the search sensor sees the player,
 * faces the player in Find and counts down its attack timer while grounded. It then freezes
 * through a preparation, charges in a fixed direction with super armor for ATK_TIME, and goes back
 * to Default. Armor mode keeps a barrier outline; other modes turn off the barrier and hide the
 * "arm" child.
 */
using UnityEngine;

public class EnemyBoar : EnemyControll
{
    float mTargetDir;
    public Mode mMode;

    void Start()
    {
        // The mIsInit guard stops a second setup if Init has already run elsewhere.
        if (!mIsInit)
        {
            Init();
            SetUp(EnemyManager.EType.Boar);
            mState = State.Wait;
            ResetAtkWaitTime();
            mMoveSpeed = 2;

            if (mMode!=Mode.Armor)
            {
                mIsBarrier = false;
                transform.Find("arm").gameObject.SetActive(false);

            }
            else
            {
                SetBarrierOutLine(true);
            }
        }
    }

    protected override void AIUpdate()
    {
        switch (mState)
        {
            default:
                break;
            case State.Wait:
                // Wait and Default both check the sensor, so the first sighting takes two frames
                // to reach Find: Wait, then Default, then Find.
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Default;
                }
                break;
            case State.Default:
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Find;
                }
                else
                {
                    SetDirectionalInput(new Vector2(0f, 0f));
                }
                break;
            case State.Find:
                PlayerSetDirGetDir();
                // The attack timer counts down only while the boar is grounded and still sees the
                // player, so airborne or out-of-sight time does not count.
                if (controller.collisions.below && mPlayerSearch.mIsSearch)
                {
                    mAtkWaitTime -= Time.deltaTime;
                    if (mAtkWaitTime <= 0)
                    {
                        ResetAtkWaitTime();
                        mState = State.PreparaAtk;
                        // The preparation length comes from PreAtkSec, which is read here rather
                        // than set in this file.
                        mPreAtkSec = PreAtkSec;
                        PreAtkEffect();
                    }
                }
                break;
            case State.Back:
                PlayerSetDirGetDir();
                if (controller.collisions.below)
                {
                    mState = State.Find;
                }
                break;
            case State.PreparaAtk:
                mPreAtkSec -= Time.deltaTime;
                SetDirectionalInput(new Vector2(0, 0));
                if (mPreAtkSec <= 0)
                {
                    AnimeAddAtkNo();
                    mAnim.SetBool("IsAtk", true);
                    mState = State.Atk;
                    mAtkTime = ATK_TIME;
                    // The direction is fixed once here, so the charge keeps going the same way
                    // even if the player jumps over the boar.
                    mTargetDir = TargetDir();
                    OutLineDraw(true);
                    SoundManager.Ins.SE_Play(SoundManager.SE_Type.cockFire);
                }
                break;
            case State.Atk:
                // Super armor is set again every attack frame and cleared at the end of the charge
                // and in the Damage branch.
                mIsSuperArmor = true;
                mAtkTime -= Time.deltaTime;
                SetDirectionalInput(new Vector2(mTargetDir,0));
                if (mAtkTime < 0)
                {
                    mIsSuperArmor = false;
                    mAnim.SetBool("IsAtk", false);
                    mAtkTime = ATK_TIME;
                    SetDirectionalInput(Vector2.zero);
                    mState = State.Default;
                    PlayerSetDirGetDir();
                    OutLineDraw(false);
                }
                break;
            case State.Search:
                break;
            case State.Jump:
                break;
            case State.Damage:
                SetDirectionalInput(Vector2.zero);
                mDamageSec -= Time.deltaTime;
                // When the stagger ends, the outline, the preparation time and the super armor are
                // all reset, so a charge cut short leaves nothing behind.
                if (mDamageSec <= 0)
                {
                    mAtkTime = ATK_TIME;
                    OutLineDraw(false);
                    ResetPreAtkTime();
                    mIsSuperArmor = false;
                    mState = State.Default;
                }
                break;
            case State.Death:
                break;
            case State.WarpDecoySlash:
                break;
        }
    }

    void OnGUI()
    {
    }

    public enum Mode
    {
        Default,
        Armor
    }
}
