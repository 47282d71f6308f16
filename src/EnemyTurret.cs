/*
 * A fixed turret that fires only while the player is detected. It alternates a 2-second countdown
 * with the attack wait before each shot. AIUpdate returns early when the player is not detected,
 * so both timers pause.
 */
using UnityEngine;
public class EnemyTurret : EnemyControll
{
    private void Awake()
    {
        SetUp(EnemyManager.EType.SmallTurret);
        this.mAtk = 15;
        this.mMass = 0;
        this.mMoveSpeed = 1;
        this.mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
        Init();
    }

    ///アニメ時間で呼び出し
    public void Shot()
    {
        mAnim.SetTrigger("IsAtk");
        SoundManager.Ins.SE_Play(46);
        GameObject obj = Util.Instans(EnemyManager.Ins.mFixdTurretBullet, transform.Find("shotPos").transform.position);
        // The bullet moves opposite to the sign of the turret's x scale at mBulletSpeed. Shot is
        // also called directly from the Atk state.
        obj.GetComponent<EnemyBullet>().Setup(1, -transform.localScale.x * mBulletSpeed, 5, false);
        obj.transform.localScale = transform.localScale;
    }

    protected override void AIUpdate()
    {
        if (mPlayerSearch.mIsSearch == false)
        { return; }

        switch (mState)
        {
            case State.Default:
                {
                    mPreAtkSec -= Time.deltaTime;
                    if (mPreAtkSec <= 0)
                    {
                        PreAtkEffect();
                        // After the first cycle, each shot comes 2 seconds plus the attack wait
                        // after the previous one.
                        mPreAtkSec = 2.0f;
                        ResetAtkWaitTime();
                        mState = State.Atk;
                    }
                }
                break;
            case State.Atk:
                {
                    mAtkWaitTime -= Time.deltaTime;
                    if (mAtkWaitTime <= 0)
                    {
                        ResetAtkWaitTime();
                       Shot();
                        mState = State.Default;
                    }
                }
                break;
        }
    }
}
