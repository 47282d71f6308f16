using UnityEngine;

/// <summary>
/// Thrown sickle: lobbed through its Rigidbody2D, so gravity bends it into an arc; it vanishes on
/// the first enemy, block or ground it touches.
/// </summary>
public class PlayerSickle : MonoBehaviour
{
    private Player.AtkType mAtkType = Player.AtkType.Bullet;
    private int mDamage;

    public void Setup(int damage, Vector2 velocity, float dir)
    {
        mDamage = damage;
        GetComponent<Rigidbody2D>().velocity = velocity;
        // x scale becomes dir, as PlayerKunai does, so the sickle faces the way it flies.
        Vector3 scale_ = this.transform.localScale;
        scale_.x = dir;
        this.transform.localScale = scale_;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        //ブロックか地面に当たったら消去
        if (col.tag == "block" || col.tag == "Ground")
        {
            Destroy(this.gameObject);
        }

        if (col.tag == "Enemy")
        {
            EnemyControll enemy = col.GetComponent<EnemyControll>();

            bool KillFlag = false;
            bool IsCritical = false;
            enemy.Damage(out KillFlag, out IsCritical, mDamage, mAtkType, GameManager.Ins.mPlayer.GetAtkNo()
                , 0.3f, Vector2.zero);
            Destroy(this.gameObject);
        }
    }
}
