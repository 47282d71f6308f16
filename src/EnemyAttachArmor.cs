using UnityEngine;
using DG.Tweening;

/// <summary>
/// The armor an enemy loses when its barrier breaks (Pref/itemObj/EnemyAttachArmor). It falls off
/// from where the arm was and is removed.
/// </summary>
public class EnemyAttachArmor : MonoBehaviour
{
    public void Break(Vector3 pos)
    {
        transform.position = pos;
        Vector3 target = pos;
        target.y -= 1;
        target.x -= Random.Range(-1.0f, 1.0f);
        transform.DOJump(target, 0.5f, 1, 1.0f);
        Destroy(this.gameObject, 1.0f);
    }
}
