/*
 * Drives a stationary machine enemy that throws scythes on parabolic paths while its search
 * trigger sees the player. It alternates between two random delays, then spawns a projectile and
 * plays two sound effects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EnemySickleMachine : EnemyControll
{
    /// <summary>
    /// These four bounds are passed to the bullet's Setup; this code does not check that each
    /// minimum is below its maximum.
    /// </summary>
    [Header("鎌固有パラメータ")]
    [Range(0.0f, 0.1f)]
    public float minThrowPowerX;
    [Range(0.0f, 0.1f)]
    public float maxThrowPowerX;
    [Range(0.0f, 0.1f)]
    public float minThrowPowerY;
    [Range(0.0f, 0.1f)]
    public float maxThrowPowerY;


    /// <summary>
    /// Upper bound for both random delays, so consecutive throws are between 0 and 2 × shotSpan
    /// seconds apart; with 1.0, that gives 0 to 2 seconds.
    /// </summary>
    [Range(0, 1)]
    public float shotSpan = 1.0f;

    void Awake()
    {
        // Stats are set before Init runs, and the state starts in Default, so the first throw only
        // waits for the player to be seen.
        SetUp(EnemyManager.EType.SickeKarakuri);
        mAtk = 15;
        mMass = 0.0f;
        mMoveSpeed = 1f;
        mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
        Init();
        mState = EnemyControll.State.Default;

    }

    public void Shot()
    {
       // Spawns at the child named "shotPos". Copying this enemy's local scale makes the scythe
       // mirror the direction the enemy faces.
       GameObject obj =  Util.Instans(EnemyManager.Ins.mAtkItemScythe, transform.Find("shotPos").transform.position);
       obj.GetComponent<EnemyBulletCustom>().Setup(EnemyBulletCustom.BulletType.Parabora,transform.localScale, minThrowPowerX, maxThrowPowerX, minThrowPowerY, maxThrowPowerY);
        obj.transform.localScale = this.transform.localScale;
        SoundManager.Ins.SE_Play(47);
        SoundManager.Ins.SE_Play(45);
    }

    protected override void AIUpdate()
    {
        // While the player is unseen, the method returns early, so both timers freeze instead of
        // resetting.
        if (mPlayerSearch.mIsSearch == false)
        {
            return;
        }
        switch (mState)
        {
            case State.Default:
                mPreAtkSec -= Time.deltaTime;
                mAnim.SetBool("IsShot",false);
                if (mPreAtkSec <= 0.0f)
                {
                    // Default waits out mPreAtkSec and then draws both delays from [0, shotSpan];
                    // Atk waits mAtkWaitTime before the throw. The mPreAtkSec drawn here is used
                    // on the next pass through Default.
                    mPreAtkSec = Random.Range(0, shotSpan);
                    mAtkWaitTime = Random.Range(0, shotSpan);
                    mState = State.Atk;
                }

                break;

            case State.Atk:

                mAtkWaitTime -= Time.deltaTime;
                if (mAtkWaitTime <= 0.0f)
                {
                    Shot();
                    mState = State.Default;
                    mAnim.SetBool("IsShot",true);
                }

                break;
        }
    }
}
