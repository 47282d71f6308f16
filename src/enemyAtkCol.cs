/*
 * Trigger hitbox that applies enemy attacks to the player. SetUp must run first: it stores the
 * owner and type and makes the BoxCollider2D a trigger, and every handler returns early until
 * then. Touching a collider tagged "PlayerDamageCol" damages the player with the constant DAMAGE,
 * a knockback toward the owner's player direction and a fresh attack number. Afterwards it calls
 * any callback that has been registered.
 */
using UnityEngine;

public class enemyAtkCol : MonoBehaviour
{
    const float DAMAGE = 1;
    public Player.DamageType mPlayerDamageType;
    float mDamage;
    /// <summary>
    /// The counter is static, so all hitboxes share one sequence of attack numbers; AddAtkNo and
    /// damageFunc both advance it.
    /// </summary>
    static int mAtkSwitchNo = 0;

    [SerializeField]
    EnemyControll controll;

    BoxCollider2D mCollider;
    bool mIsSetUp;

    public delegate void MyCallback();

    MyCallback callback;

    public enum damageType
    {
        triger,
        stay
    }

    damageType mDamageType;
    EnemyManager.EType mType;

    public EnemyManager.EType GetEnemyType() { return mType; }
    public void SetUp(float damege,EnemyControll _controll,EnemyManager.EType type)
    {
        mType = type;
        mDamage = damege;
        controll = _controll;
        mCollider = GetComponent<BoxCollider2D>();
        mCollider.isTrigger = true;
        mIsSetUp = true;
    }

    public void Update()
    {
        if (!mIsSetUp) { return; }
    }
    public EnemyControll GetEnemyController()
    {
        return controll;
    }

    public void EnableCollider(bool f)
    {
        // mCollider is assigned only in SetUp, so this call needs SetUp to have run first.
        mCollider.enabled = f;
    }

    public void AddAtkNo()
    {
        mAtkSwitchNo++;
    }

    public void SetAtkInfo(damageType type,Player.DamageType p_dammage_type)
    {
        mDamageType = type;
        mPlayerDamageType = p_dammage_type;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!mIsSetUp) {return; }

        damageFunc(collision);
    }

    public void RegisterCallback(MyCallback callback)
    {
        // Only one callback is stored, and registering again replaces the previous one.
        this.callback = callback;
    }

    public void InvokeCallback()
    {
        if (callback != null)
        {
            callback();
        }
    }

    void damageFunc(Collider2D collision)
    {
        if (!mIsSetUp)
        {
            return;
        }
        if (collision.gameObject.tag == "PlayerDamageCol")
        {
            Vector2 damegeVec = new Vector2(controll.GetPlayerDir(), 1);
            // The counter wraps at 999 back to 0 and is then incremented, so attack numbers run
            // from 1 to 999.
            if (mAtkSwitchNo >= 999)
            {
                mAtkSwitchNo = 0;
            }
            mAtkSwitchNo++;
          
            GameManager.Ins.mPlayer.mDamage.Damage(DAMAGE,mAtkSwitchNo,0.3f,damegeVec, mPlayerDamageType);
            InvokeCallback();
        }
    }
}
