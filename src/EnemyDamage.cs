using UnityEngine;

/// <summary>
/// Put on an enemy's hit collider that is not the enemy's root (tag "Enemy"); it leads a player's
/// attack to the EnemyControll above it.
/// </summary>
public class EnemyDamage : MonoBehaviour
{
    public EnemyControll GetEnemyControll()
    {
        return GetComponentInParent<EnemyControll>();
    }
}
