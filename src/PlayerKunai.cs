/*
 * Moves a player projectile in a straight line and destroys it when it touches "block" or
 * "Ground". On its first "Enemy" contact it damages that enemy and stops. An Umbrella enemy can
 * deflect it instead: the projectile spins, loses its collider, jumps to just below the enemy and
 * is destroyed 0.6 seconds later. Setup must be called after spawning to supply damage, velocity
 * and facing.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerKunai : MonoBehaviour
{
    //----プレイヤーが撃った弾
    public bool mIsHit;
    private bool mIsRefrect;
    private Vector3 mShotSpeed = Vector3.zero;
    private Player.AtkType mAtkType = Player.AtkType.Bullet;
    private int mDamage;
    /// <summary>
    /// dir goes straight into localScale.x, which flips the sprite and is also compared with the
    /// enemy's scale for deflection; ShotSpeed is in world units per second.
    /// </summary>
    public void Setup(int damage, Vector2 ShotSpeed,float dir)
    {
        mDamage = damage;
        mShotSpeed = ShotSpeed;
        Vector3 scale_ = this.transform.localScale;
        scale_.x = dir;
        this.transform.localScale = scale_;

    }

    public Vector2 GetHitPos(){
       
        return transform.GetChild(0).transform.position;

    }


    // Update is called once per frame
    void Update()
    {
        // After a hit the projectile stops in place; this class destroys it only on block or
        // Ground contact or after a deflection.
        if (!mIsHit)
        {
            transform.position += mShotSpeed * Time.deltaTime;
        }

        if(mIsRefrect)
        {
            // Rotates 20 degrees each frame, so the spin speed depends on the frame rate.
            transform.Rotate(new Vector3(0, 0, 20.0f));
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "block")
        {
            Destroy(this.gameObject);
        }
        //地面に当たったら消去
        if (col.tag == "Ground")
        {
            Destroy((this.gameObject));

        }

        // mIsHit makes the damage apply at most once, even if the projectile overlaps several
        // enemies.
        if (col.tag == "Enemy" && !mIsHit)
        {
            EnemyControll enemy = col.GetComponent<EnemyControll>();
            if(enemy.mType == EnemyManager.EType.Umbrella
                && (transform.localScale.x - col.transform.localScale.x) <= -2.0f)
            {
                mIsRefrect = true;
                GetComponent<BoxCollider2D>().enabled = false;
                Vector3 target = col.transform.position;
                target.y -= 1;
                // Random horizontal offset of up to one unit either way, so deflected projectiles
                // land in different spots.
                target.x -= Random.Range(-1.0f,1.0f);
                transform.DOJump(target,0.5f,1,1.0f);
                SoundManager.Ins.SE_Play(SoundManager.SE_Type.TEN);
                Destroy(this.gameObject,0.6f);
                return;
            }

            bool isHit = false;
            bool isDeath = false;
            // The isHit and isDeath results are not used here.
            enemy.Damage(out isHit, out isDeath, mDamage, mAtkType, GameManager.Ins.mPlayer.GetAtkNo()
                , 0.3f, Vector2.zero);
            mIsHit = true;
        }
    }
}
