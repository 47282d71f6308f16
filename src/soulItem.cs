/*
 * On pickup, adds 10 to the player's skill value; it does not destroy itself here.
 */
using UnityEngine;

public class SoulItem : DeathPopItem
{
    protected override void GetFunc(GameObject obj)
    {
        GameManager.Ins.mPlayer.mSkill.AddVal(10);
    }
}
