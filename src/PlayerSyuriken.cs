using UnityEngine;

/// <summary>
/// Thrown shuriken: flies straight at its speed and vanishes on the first enemy, block or ground it
/// touches.
/// </summary>
public class PlayerSyuriken : MonoBehaviour
{
    private Vector3 mShotSpeed = Vector3.zero;
    private Player.AtkType mAtkType = Player.AtkType.Bullet;
    private int mAtkNo;
    private int mDamage;

    public void Setup(int atkNo, int damage, Vector2 ShotSpeed, float dir)
    {
        mAtkNo = atkNo;
        mDamage = damage;
        mShotSpeed = ShotSpeed;
        // x scale becomes dir, as PlayerKunai does, so the shuriken faces the way it flies.
        Vector3 scale_ = this.transform.localScale;
        scale_.x = dir;
        this.transform.localScale = scale_;
    }

    void Update()
    {
        transform.position += mShotSpeed * Time.deltaTime;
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

            bool isHit = false;
            bool isDeath = false;
            enemy.Damage(out isHit, out isDeath, mDamage, mAtkType, mAtkNo, 0.3f, Vector2.zero);
            Destroy(this.gameObject);
        }
    }
}
