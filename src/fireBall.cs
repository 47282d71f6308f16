/*
 * Enemy projectile that lives at most 3 seconds. It is destroyed by a weapon-tagged collider, or
 * it knocks back and damages the player on contact.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{

    Animator mAnim;
    Rigidbody2D mRigi;
    float mDamage;
    private void Start()
    {
        mAnim = GetComponent<Animator>();
        mRigi = GetComponent<Rigidbody2D>();
        mAnim.SetBool("IsShot", true);
        Destroy(gameObject, 3f);
    }
    //火力の設定
    public void Setup(float damage)
    {
        mDamage = damage;
    }
    /// <summary>
    /// IsShot stays on from Start until horizontal velocity is exactly zero.
    /// </summary>
    private void Update()
    {
        //弾は出てる間はエフェクトON.動いた後はOFF
        if (mRigi.velocity.x == 0) mAnim.SetBool("IsShot", false);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "wepon")
        {
            Destroy(this.gameObject);
        }
        if (col.gameObject.tag == "Player")
        {
            // The sign picks a push away from the ball: a ball at x 5 and player at x 3 gives 2,
            // mapped to -1, so the player is pushed left.
            float directionX = this.transform.position.x - GameManager.Ins.mPlayerObj.transform.position.x;
            if (directionX >= 0.0f)
            {
                directionX = -1;
            }
            else
            {
                directionX = 1;
            }

            // Knockback of 0.5 sideways and 0.5 up, applied for 0.1.
            GameManager.Ins.mPlayerObj.GetComponent<PlayerMove>().SetVelocity(
              new Vector3(directionX * 0.5f, 0.5f, 0)
              , 0.1f
                  );
            // The random argument is an integer from 0 to 999.
            GameManager.Ins.mPlayer.mDamage.Damage(
                mDamage
                , Random.Range(0, 1000)
                , 0.1f
                , new Vector2(directionX * 0.5f, 0.5f)
                , Player.DamageType.nromal);
            Destroy(this.gameObject);
        }
    }
}
