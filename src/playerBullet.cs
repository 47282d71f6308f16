/*
 * Player projectile that is destroyed after 2 seconds, or when it touches a block or an enemy. On
 * contact it triggers treasure boxes and deals one point of damage to enemies.
 */
using UnityEngine;

//プレイヤーが撃つ弾の挙動＆接触判定
public class playerBullet : MonoBehaviour
{
    Player.AtkType mAtkType;

    //使い終わったら破壊する
    public void Setup(int damage, Player.AtkType atkType)
    {
        this.mAtkType = atkType;
        Destroy(this.gameObject , 2);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //宝箱に当たったら処理を呼び出し
        if (col.tag == "crashObj")
        {
            TreasureBox box = col.gameObject.GetComponent<TreasureBox>();
            if (box != null) box.Action();
        }

        // Checked after the treasure box case, so a collider tagged crashObj does not destroy the
        // bullet.
        if (col.tag == "block") { Destroy(this.gameObject); }

        //敵とあたったら
        if (col.tag == "Enemy")
        {

            // Always deals 1 damage with a new random attack number and a 0.3 value, and the isHit
            // and isDeath results are not used.
            var hitEnemy = col.GetComponent<EnemyControll>();

            bool isHit = false;
            bool isDeath = false;
            hitEnemy.Damage
                 (out isHit,
                  out isDeath,
                  1,
                  this.mAtkType,
                  GameManager.Ins.mPlayer.GetAtkNo(), 0.3f, Vector2.zero
                  );

            //エネミーフレンド狩りとかし未ないように！
            Destroy(this.gameObject);
        }
    }
}
