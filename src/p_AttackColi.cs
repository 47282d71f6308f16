/*
 * Applies the player's attack to what its trigger touches, using the data last stored by
 * SetAtkInfo. For an Enemy tag it finds the EnemyControll and stops if a shield faces the attack.
 * Otherwise it applies damage, refunds SP on strong hits, spawns a splash effect and reports the
 * result to the Player. For crashObj it damages the object by attack type.
 */
using UnityEngine;

public class p_AttackColi : MonoBehaviour
{
    public GameObject mPlayerObj;
    Player mPlayer;

    int mAtkNo;
    float mDamege;
    Player.AtkType mType;
    Vector2 mAtkVec;

    public Transform mHitEffectPos;
    // Use this for initialization
    void Start()
    {
        mPlayer = mPlayerObj.GetComponent<Player>();
    }

    bool IsShieldCheck(bool isShield, float EnemyDir)
    {
        if (isShield == true)
        {
            //プレイヤーの向きを取得
            float pDir = Mathf.Sign(this.transform.parent.localScale.x);
            //敵の向きと反転にして打ち消す（0なら反転打ち消し成功）
            float eDir = Mathf.Sign(EnemyDir);
            // Example: parent scale x 1 gives +1 and enemy scale x -1 gives -1, so the sum 0 means
            // they face each other and the shield blocks; equal signs sum to 2 or -2.
            if (pDir + eDir == 0.0f)
            {
                SoundManager.Ins.SE_Play(SoundManager.SE_Type.TEN);
                return true;
            }
        }

        return false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Enemy")
        {
            EnemyControll enemy =
            col.GetComponent<EnemyControll>();

            if (enemy == null)
            {
                // Falls back to the EnemyDamage part, which links to its EnemyControll.
                enemy =
                    col.GetComponent<EnemyDamage>().GetEnemyControll();
            }
            Vector3 Effect_pos =
                enemy.GetDamageObj().transform.position;

            bool isHit = false;
            bool isDeath = false;

            if (IsShieldCheck(enemy.mIsShield, col.transform.localScale.x))
            {
                // A blocked hit returns before the effect and SetIsHit, so nothing is reported to
                // the Player.
                return;
            }
            else
            {
                enemy.Damage(out isHit, out isDeath, mDamege, mType, mAtkNo, 0.3f, mAtkVec);
            }

            if (isHit == true)
            {
                // Only hits of 2 or more damage that land refund SP.
                if (mDamege >= 2f)
                {
                    mPlayer.RecoverySP(20);
                }
            }

            EffectManger.EffectSetInfo info = new EffectManger.EffectSetInfo();
            info.type = EffectManger.EffectType.Splash;
            info.trans = mHitEffectPos.transform;
            Vector3 scale = mPlayer.transform.localScale;
            scale.x *= -1f;
            // The splash uses mHitEffectPos itself and overwrites its scale with the player's,
            // mirrored on x.
            info.trans.localScale = scale;
            info.isParent = false;
            info.isAutoDestroy = true;
            EffectManger.Ins.Create(info);

            this.mPlayer.SetIsHit(isHit, isDeath, mDamege);
        }
        if (col.tag == "crashObj")
        {
            ObjBaseControll item = col.gameObject.GetComponent<ObjBaseControll>();
            if (item != null)
            {
                bool crash = item.Damage(mType);
                this.mPlayer.SetIsHit(crash, false, 0f);
            }
        }
    }

    public void SetAtkInfo(int AtkInfoNo, Vector2 vec, float damge, Player.AtkType type)
    {
        // These values persist and are reused by every hit until the next call.
        mAtkVec = vec;
        mAtkNo = AtkInfoNo;
        mDamege = damge;
        mType = type;

        //攻撃範囲に入っても攻撃が入らないように次に進めくる
        gameObject.layer = LayerMask.NameToLayer("P_Bullet");
    }
}
