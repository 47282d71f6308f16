using UnityEngine;

/// <summary>
/// An enemy's shot (prefab tagged "E_Bullet"). It flies straight, or homes on a target, hurts the
/// player's hurtbox ("PlayerDamageCol") and removes itself when its life time is over.
/// Speeds are in units per second.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    public enum Type
    {
        Normal,
        Homing,
    }
    Type mType = Type.Normal;

    //プレイヤーに与えるダメージの種類
    public Player.DamageType mDamageType = Player.DamageType.range;

    //発射音を鳴らすか（自分で音を鳴らす呼び出し元が切る）
    public bool OnPlaySE = true;

    float mDamage;
    float mSpeed;
    Vector2 mVelocity;
    Transform mTarget;      //追尾先
    Transform mFrom;        //撃った側（跳ね返すと追尾先になる）
    bool mIsRefrect;

    void Start()
    {
        if (OnPlaySE)
        {
            SoundManager.Ins.SE_Fire();
        }
    }

    /// <summary>
    /// Straight shot: speedX along x, removed after life seconds.
    /// </summary>
    public void Setup(float damage, float speedX, float life, bool isHoming)
    {
        mDamage = damage;
        mVelocity = new Vector2(speedX, 0);
        mSpeed = Mathf.Abs(speedX);
        if (isHoming)
        {
            mType = Type.Homing;
            mTarget = GameManager.Ins.mPlayer.GetCenterTransform();
        }
        Destroy(gameObject, life);
    }

    public void Setup(Type type, Transform target, Transform from, float damage, float life, float speed)
    {
        mFrom = from;
        Setup(type, target, damage, life, speed);
    }

    public void Setup(Type type, Transform target, float damage, float life, float speed)
    {
        mType = type;
        mTarget = target;
        mDamage = damage;
        mSpeed = speed;
        mVelocity = ((Vector2)(target.position - transform.position)).normalized * speed;
        Destroy(gameObject, life);
    }

    //移動量を直接指定
    public void SetDir(Vector2 vec)
    {
        mVelocity = vec;
    }

    /// <summary>
    /// Turned back (p_shield): it flies the other way, homes on the shooter if it has one, and no
    /// longer hurts the player. It becomes a counter bullet, which the enemies' search areas see.
    /// </summary>
    public void Refrect()
    {
        mIsRefrect = true;
        mVelocity = -mVelocity;
        mTarget = mFrom;
        if (mTarget == null)
        {
            mType = Type.Normal;
        }
        gameObject.layer = LayerMask.NameToLayer("Counter_Bullet");
    }

    void Update()
    {
        if (mType == Type.Homing)
        {
            mVelocity = ((Vector2)(mTarget.position - transform.position)).normalized * mSpeed;
        }
        transform.position += (Vector3)(mVelocity * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (mIsRefrect)
        {
            return;
        }
        if (col.gameObject.tag == "PlayerDamageCol")
        {
            // Knockback points away from the bullet.
            float x_vec = this.transform.position.x - GameManager.Ins.mPlayerObj.transform.position.x;
            if (0 <= x_vec)
            {
                x_vec = -1f;
            }
            else
            {
                x_vec = 1f;
            }
            GameManager.Ins.mPlayer.mDamage.Damage(mDamage, Random.Range(0, 1000), 0.3f, new Vector2(x_vec * 0.5f, 0.5f), mDamageType);
            Destroy(gameObject);
        }
    }
}
