/*
 * Reflects enemy bullets entering this trigger by calling Refrect on their EnemyBullet.
 */
using UnityEngine;

public class p_shield : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "E_Bullet")
        {
            col.gameObject.GetComponent<EnemyBullet>().Refrect();
        }
    }
}
