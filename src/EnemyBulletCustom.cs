using UnityEngine;

/// <summary>
/// An item an enemy throws (prefab with a Rigidbody2D and a trigger collider). Parabora throws it
/// forward and up with a random power from the given ranges, and gravity bends the flight into an
/// arc. It hurts the player's hurtbox ("PlayerDamageCol").
/// </summary>
public class EnemyBulletCustom : MonoBehaviour
{
    public enum BulletType
    {
        Parabora,
    }

    //プレイヤーに与えるダメージの種類
    public Player.DamageType mDamageType = Player.DamageType.range;

    public void Setup(BulletType type, Vector3 facingScale, float minX, float maxX, float minY, float maxY)
    {
        if (type == BulletType.Parabora)
        {
            // The thrower faces away from the sign of its x scale (a positive scale faces left).
            Vector2 power = new Vector2(-Mathf.Sign(facingScale.x) * Random.Range(minX, maxX), Random.Range(minY, maxY));
            GetComponent<Rigidbody2D>().AddForce(power, ForceMode2D.Impulse);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        //地面に当たったら消去
        if (col.tag == "Ground")
        {
            Destroy(this.gameObject);
        }
        if (col.gameObject.tag == "PlayerDamageCol")
        {
            // Knockback points away from the item.
            float x_vec = this.transform.position.x - GameManager.Ins.mPlayerObj.transform.position.x;
            if (0 <= x_vec)
            {
                x_vec = -1f;
            }
            else
            {
                x_vec = 1f;
            }
            GameManager.Ins.mPlayer.mDamage.Damage(1f, Random.Range(0, 1000), 0.3f, new Vector2(x_vec * 0.5f, 0.5f), mDamageType);
            Destroy(this.gameObject);
        }
    }
}
