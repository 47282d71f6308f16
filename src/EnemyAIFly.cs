/*
 * Drives a flying enemy through a state machine run from the base class's AIUpdate hook. It idles
 * until the player search area detects the player, then faces the player. While the attack range
 * also detects the player, it counts down a wait time, plays a preparation effect, and triggers
 * the attack animation. Shot spawns a bullet aimed at the player's center.
 */
using UnityEngine;

public class EnemyAIFly : EnemyControll
{
	private void Awake()
	{
		//敵のステータス初期化
		Init();
		SetUp(EnemyManager.EType.Fly);
	}

	protected override void AIUpdate()
	{
		//プレイヤーにとって共通AI
		switch (mState)
		{
			case State.Default:
				{
					SetDirectionalInput(Vector2.zero);

					if (mPlayerSearch.mIsSearch)
					{
						mState = State.Find;
					}
				}
				break;

			case State.Find:
				{
					if (!mPlayerSearch.mIsSearch)
					{
						mState = State.Default;
						break;
					}

					PlayerSetDirGetDir();

					//範囲内に入ったら攻撃開始
					if (mAtkRange.mIsSearch)
					{
						SetDirectionalInput(Vector2.zero);

						// The wait only drains while the player is inside attack range. Leaving
						// range pauses the countdown without resetting it; only the attack and
						// Damage paths reset it.
						mAtkWaitTime -= Time.deltaTime;

						if (mAtkWaitTime <= 0)
						{
							mState = State.PreparaAtk;
							// Copying PreAtkSec restarts the preparation countdown from its full
							// length for each attack.
							mPreAtkSec = PreAtkSec;
							PreAtkEffect();
							break;
						}
					}

				}
				break;

			case State.PreparaAtk:
				{
					mPreAtkSec -= Time.deltaTime;
					if (mPreAtkSec <= 0)
					{
						// The attack is driven by the animation trigger, so Atk lasts one update
						// before returning to Default.
						mAnim.SetTrigger("IsAtk");
						ResetAtkWaitTime();
						mState = State.Atk;
					}
				}
				break;

			case State.Atk:
				{
					//アタックを終わったら
					mState = State.Default;
					
				}
				break;
			case State.Death:
				Death();
				break;
			case State.Damage:
				{
					mState = State.Default;
					ResetAtkWaitTime();
					ResetPreAtkTime();
				}
				break;
		}
	}

	public void Shot()
	{
		// The bullet is always set up as non-homing.
		bool tIsHoming = false;

		//移動量
		Vector3 tShotPos = this.transform.Find("shotPos").transform.position;
		
		GameObject obj = Util.Instans(GameManager.Ins.mHukiyaBullet, tShotPos);

		var vec = (Vector2)(GameManager.Ins.mPlayer.GetCenterPos() - transform.position);
		vec.Normalize();

		EnemyBullet tBullet = obj.GetComponent<EnemyBullet>();
		// Damage is mAtk plus a random bonus of 0 to 4, because the integer Random.Range excludes
		// its upper bound of 5.
		tBullet.Setup(mAtk + Random.Range(0, 5), -this.transform.localScale.x * mBulletSpeed, 2.0f, tIsHoming);
		tBullet.SetDir(vec * mBulletSpeed);
		// Copying the enemy's scale makes a flipped enemy fire a flipped bullet.
		obj.transform.localScale = this.transform.localScale;
	}
}
