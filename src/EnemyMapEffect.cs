/*
 * Each frame casts a 0.5-unit ray straight down against collisionMask. On a hit it spawns the
 * enemy manager's armor map effect under this object.
 */
using UnityEngine;

public class EnemyMapEffect : MonoBehaviour
{
    public LayerMask collisionMask;
    // Update is called once per frame
    void Update()
    {
        EffectCreate();
    }
    public void EffectCreate()
    {
        Vector2 direction = new Vector2(0, -1);
        RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, 0.5f, collisionMask);
        Debug.DrawRay(transform.position, direction, Color.green);
        if (hit)
        {
            // x comes from this object and y from the hit object's transform, not from the hit
            // point.
            Vector2 Pos = new Vector2(transform.position.x, hit.transform.position.y);
            //敵のマップ上移動防止エフェクト
            Util.Instans(EnemyManager.Ins.mArmorAtkMapEffect, Pos);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {

    }
}
