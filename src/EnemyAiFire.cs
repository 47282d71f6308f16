/*
 * Controls a fireball enemy whose movement is chosen by mFireMoveType. Tracking fireballs move by
 * smoothed velocity in FixedUpdate and run an AIUpdate state machine that chases the player. They
 * also register DamageFunc on their body collider, so hits knock them back. UpDown fireballs
 * ping-pong vertically around their start position. HorizonUpDown fireballs do the same but also
 * drift left once they spot the player. On death, EnableExplosion tweens the body along the attack
 * vector before the explosion spawns.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class EnemyAiFire : EnemyControll
{
	public enum MoveType
	{
		Tracking,
		UpDown,
		HorizonUpDown,
		Stop,
		KnockBack,
	}

	[Header("火の玉移動範囲")]
	public float mMoveYRange = 1.0f;
	/// <summary>
	/// Latches true the first time HorizonUpDown sees the player and is never cleared here, so the
	/// drift continues even after the player leaves.
	/// </summary>
	private bool mIsFind;

	/// <summary>
	/// Captured in Start as the center of the vertical ping-pong.
	/// </summary>
	Vector3 InitPos;
	public bool DEBUG_RINE;

	public MoveType mFireMoveType;
	public bool EnableExplosion;

	/// <summary>
	/// When true, FixedUpdate skips all movement and AI.
	/// </summary>
	public bool mIsExControll;
	private float mBackCnt;
	private Vector3 mKnokBackVec;

	/// <summary>
	/// Moving and colliding stop at once, but Death is deferred until the tween ends when
	/// EnableExplosion is set. The hit effect is created on both paths.
	/// </summary>
	protected override void DamageFuncDeath(Vector2 atkVec)
	{
		mMoveSpeed = 0;
		mBodyCol.enabled = false;
		SoundManager.Ins.EnemyDeathSE();
		mState = State.Death;

		if (mSpRender != null)
		{
			mSpRender.sortingLayerName = "enemyDes";
		}

		if(EnableExplosion)
		{
			this.transform.DOMove(this.transform.position + new Vector3(atkVec.x, atkVec.y, 0.0f), 0.5f, false).SetEase(Ease.OutExpo).OnComplete(() =>
			{
				Util.Instans(GameManager.Ins.mEnemyExplo, this.transform.position);
				Death();
			});
		}
		else
		{
			Death();
		}
		
		//ヒットエフェクト	
		EffectManger.EffectSetInfo _tEffect = new EffectManger.EffectSetInfo();
		_tEffect.type = EffectManger.EffectType.Slash03;
		_tEffect.hitStopSec = 0.2f;
		_tEffect.trans = this.gameObject.transform;
		_tEffect.isAutoDestroy = true;
		EffectManger.Ins.Create(_tEffect);
	}

	//攻撃にあたったときに走る関数
	private void DamageFunc()
	{
		if (GameManager.Ins.mPlayer.IsDeath())
		{
			return;
		}

		// Example: with tDir 1 and the player above, tY is 1, so the target is the current
		// position plus (-0.2, -0.2, 0), a step away from the player. When the enemy is exactly
		// level with the player, tY stays 0.
		mState = State.Back;
		float tDir = PlayerSetDirGetDir();
		Vector3 tVec = GameManager.Ins.mPlayerObj.transform.position - this.transform.position;

		float tY = 0.0f;

		if (tVec.y > 0.0f)
		{
			tY = 1.0f;
		}

		if (tVec.y < 0.0f)
		{
			tY = -1.0f;
		}

		mKnokBackVec = this.transform.position + new Vector3(tDir, tY, 0) *-1 *0.2f;
	}

	void Start()
	{

		//敵のステータス初期化
		Init();
		SetUp(EnemyManager.EType.FIREBALL);

		mIsFind = false;

		// This overrides mType per movement mode after SetUp. Stop and KnockBack leave it
		// unchanged here.
		if (mFireMoveType == MoveType.Tracking)
		{
			mType = EnemyManager.EType.FIREBALL;
		}
		else if (mFireMoveType == MoveType.UpDown)
		{
			mType = EnemyManager.EType.FireBallBule;
		}
		else if (mFireMoveType == MoveType.HorizonUpDown)
		{
			mType = EnemyManager.EType.FireBallGreen;
		}
	
		InitPos = this.transform.position;


		// Only Tracking fireballs get the hit callback, so only they ever enter Back.
		if (mFireMoveType == MoveType.Tracking)
		{
			//コールバック登録
			var tBodyCol = this.transform.Find("bodyColl").GetComponent<enemyAtkCol>();
			tBodyCol.RegisterCallback(DamageFunc);
		}
	}

	void FixedUpdate()
	{
		if (GameManager.Ins.mIsPause)
		{
			return;
		}

		if(GameManager.Ins.mPlayer.IsDeath())
		{
			return;
		}

		if (mIsExControll)
		{
			return;
		}

		// A dead exploding fireball keeps easing its velocity toward the last directional input
		// but skips the AI. Horizontal damping uses mGroundFriction, while vertical damping uses a
		// fixed 0.5 seconds.
		if(EnableExplosion && mLife <= 0)
		{
			float targetVelocityX = directionalInput.x * mMoveSpeed;
			float targetVelocityY = directionalInput.y * mMoveSpeed;
			velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing, mGroundFriction);
			velocity.y = Mathf.SmoothDamp(velocity.y, targetVelocityY, ref velocityYSmoothing, 0.5f);
			controller.Move(velocity * Time.deltaTime, directionalInput);
			return;
		}

		if (mFireMoveType == MoveType.Tracking)
		{
			float targetVelocityX = directionalInput.x * mMoveSpeed;
			float targetVelocityY = directionalInput.y * mMoveSpeed;
			velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing, mGroundFriction);
			velocity.y = Mathf.SmoothDamp(velocity.y, targetVelocityY, ref velocityYSmoothing, 0.5f);
			controller.Move(velocity * Time.deltaTime, directionalInput);

			if (GameManager.Ins.mPlayer.IsDeath())
			{
				mState = State.Wait;
			}
			
			// AIUpdate runs after Move, so the input it sets takes effect on the next physics
			// step.
			AIUpdate();
		}
		else
		{
			// Stop and KnockBack match neither branch, so they stay still.
			if (mFireMoveType == MoveType.UpDown)
			{
				UpDownUpdate();
			}
			else if (mFireMoveType == MoveType.HorizonUpDown)
			{
				HorizonUpDownMove();
			}
		}
	}

	private void HorizonUpDownMove()
	{
		
		if (mPlayerSearch.mIsSearch)
		{
			mIsFind = true;
		}

		if (mIsFind)
		{
			UpDownUpdate();

			var tVec = this.transform.position;
			// Drifts left at mMoveSpeed units per second.
			tVec.x -= Time.deltaTime * mMoveSpeed;
			this.transform.position = tVec;
		}
	}

	private void UpDownUpdate()
	{
		var tVec = this.transform.position;
		// Example: with mMoveYRange 1 and Time.time*mMoveSpeed of 2.5, PingPong(2.5, 2) is 1.5,
		// giving InitPos.y+0.5. The range is [-1, 1] around the start, and the phase comes from
		// global time.
		float _newy = InitPos.y + Mathf.PingPong(Time.time * mMoveSpeed, mMoveYRange * 2) - mMoveYRange;
		tVec.y = _newy;

		this.transform.position = tVec;

		if (DEBUG_RINE)
		{
			Debug.DrawLine(new Vector3(InitPos.x, InitPos.y + mMoveYRange, InitPos.z), new Vector3(InitPos.x, InitPos.y - mMoveYRange,
							InitPos.z));
		}
	}

	protected override void AIUpdate()
	{
		if (GameManager.Ins.mPlayer.IsDeath())
		{
			return;
		}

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

					float _tDir = PlayerSetDirGetDir();

					Vector3 tVec = GameManager.Ins.mPlayerObj.transform.position - this.transform.position;
					float y = 0.0f;

					if (tVec.y > 0.0f)
					{
						y = 1.0f;
					}

					if (tVec.y < 0.0f)
					{
						y = -1.0f;
					}

					// Vertical input is the sign of the height difference, so the chase runs
					// diagonally.
					SetDirectionalInput(new Vector2(_tDir, y));
				}
				break;

			case State.Damage:
				{
					mState = State.Default;
				}
				break;

			case State.Back:

				{
					// SmoothDamp here reuses velocity as its ref state. After more than 2 seconds
					// the fireball resumes chasing and the counter resets.
					mBackCnt += Time.deltaTime;

					this.transform.position = Vector3.SmoothDamp(this.transform.position, mKnokBackVec, ref velocity, 0.3f); ;
					SetDirectionalInput(new Vector2(0.0f,0.0f));

					if (mBackCnt > 2.0f)
					{
						mState = State.Find;
						mBackCnt = 0.0f;
					}
				}
				break;
		}
	}
}
