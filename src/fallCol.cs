/*
 * Kill zone for falling objects: the player is moved to the child RestartPos and damaged, while
 * enemies and items are destroyed.
 */
using UnityEngine;

public class FallCol : MonoBehaviour
{
    GameObject RestartPos;
    // Start is called before the first frame update
    void Start()
    {
        // Requires a child named RestartPos; it is looked up once here.
        RestartPos = transform.Find("RestartPos").gameObject;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            GameManager.Ins.mPlayer.transform.position = RestartPos.transform.position;
            // Fixed damage of 10 with a random integer from 0 to 99 and a 0.3 value, no knockback
            // vector.
            GameManager.Ins.mPlayer.mDamage.Damage(10, Random.Range(0, 100), 0.3f, Vector2.zero, Player.DamageType.nromal);
        }
        else if (col.gameObject.tag == "Enemy")
        {
            Destroy(col.gameObject);
        }
        else if (col.gameObject.tag == "item")
        {
            Destroy(col.gameObject);
        }
    }
}
