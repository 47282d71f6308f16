/*
 * On pickup, restores 1 to the player, spawns the heal effect at the collecting object and
 * destroys itself.
 */
using UnityEngine;

public class HealItem : DeathPopItem
{
    protected override void GetFunc(GameObject obj)
    {
        GameManager.Ins.mPlayer.Recovery(1);
        Util.Instans(GameManager.Ins.mHealEffect, obj.transform.position);
        Destroy(this.gameObject);
    }
}
