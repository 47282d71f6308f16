/*
 * A lightning hitbox that deals 1 damage to the player's damage collider and knocks the player
 * away from itself. SE_Lightning plays its sound through SoundManager.
 */
using UnityEngine;

public class St2BossLightning : MonoBehaviour
{
    public void Setup()
    {
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "PlayerDamageCol")
        {
            // 攻撃者がプレイヤーの位置によって攻撃者の向きが違う
            float x_vec = this.transform.position.x - GameManager.Ins.mPlayerObj.transform.position.x;
            // Only the sign matters. When the bolt is at or right of the player, x_vec becomes -1
            // and the knockback is (-0.5, 0.5). When it is to the left, the knockback is (0.5,
            // 0.5).
            if (0 <= x_vec)
            {
                x_vec = -1f;
            }
            else
            {
                x_vec = 1f;
            }

            GameManager.Ins.mPlayer.mDamage.Damage(1f, UnityEngine.Random.Range(0, 1000), 0.3f, new Vector2(x_vec * 0.5f, 0.5f), Player.DamageType.range);
        }
    }

    public void SE_Lightning()
    {
        SoundManager.Ins.SE_St2BossLightning();
    }
}
