/*
 * Stage-one boss with a single jump attack. Start registers its life as the boss HP bar maximum
 * and parks it in Wait until BattleStart moves it to Default. From Default it goes to Find once
 * the player is detected, then to a 1.5-second preparation, then to a jumping attack that lasts as
 * long as the "atk" animation. After that it returns to Default.
 */
using UnityEngine;

public class EnemyAISt1Boss : EnemyControll
{
    private void Awake()
    {
        SetUp(EnemyManager.EType.BOSS1);
        Init();
    }

    void Start()
    {
        StatusUIManager.Ins.SetBossMaxHP(mLife);
        mState = State.Wait;
        PlayerSetDirGetDir();
    }

    public void BattleStart()
    {
        mState = State.Default;
    }

    protected override void AIUpdate()
    {
        switch (mState)
        {
            case State.Wait:
                break;
            default:
            // In Default, and in any unlisted state, the boss stands still until the search sensor
            // reports the player.
            case State.Default:
                SetDirectionalInput(new Vector2(0, 0));
                if (mPlayerSearch.mIsSearch)
                {
                    mState = State.Find;
                }
                break;
            case State.Find:
                PlayerSetDirGetDir();
                mAtkWaitTime -= Time.deltaTime;
                // An attack starts only when all three hold: the idle "wait" animation is playing,
                // the attack timer has run out and the boss is on the ground.
                if (IsAnime("wait")&&mAtkWaitTime <= 0 && controller.collisions.below)
                {
                    mAnim.SetTrigger("IsPreAtk");
                    mState = State.PreparaAtk;
                    mPreAtkSec = 1.5f;
                    GameObject pobj = Util.Instans(GameManager.Ins.mPreAtkEffect, mPreAtkEffPos.transform.position);
                    // The warning effect lasts 2 seconds, outliving the 1.5-second preparation by
                    // half a second.
                    Destroy(pobj, 2f);
                }
                break;
            case State.PreparaAtk:
                mPreAtkSec -= Time.deltaTime;
                if (mPreAtkSec <= 0)
                {
                    mAtkCol.SetAtkInfo(enemyAtkCol.damageType.triger, Player.DamageType.nromal);
                    mAnim.SetBool("IsAtk",true);
                    ResetAtkWaitTime();
                    // Input y of 1 requests a jump, while x points at the player.
                    SetDirectionalInput(new Vector2(PlayerSetDirGetDir(),1));
                    mState = State.Atk;
                }
                break;
            case State.Atk:
                int dir = controller.collisions.faceDir;
                if (IsAnime("atk"))
                {
                    // During the attack, x follows the facing at the time of each frame instead of
                    // tracking the player.
                    SetDirectionalInput(new Vector2(dir, 1));

                }
                else
                {
                    mAnim.SetBool("IsAtk", false);
                    mState = State.Default;
                }
                break;
            case State.Search:
                break;
        }
    }
}
