/*
 * Overrides the DeathPopItem hook GetFunc to add the game manager's shared money value to the
 * player and play the coin sound.
 */
using UnityEngine;

/// <summary>
/// Player abilities derive from this class. Init caches the player's input, movement and state
/// machine, and Input and Process are empty hooks that subclasses override.
/// </summary>
public class MoneyObj : DeathPopItem
{
    protected override void GetFunc(GameObject obj)
    {
        int val = GameManager.Ins.mMonyValue;

        GameManager.Ins.mPlayer.GetParam().AddMoney(val, false);

        SoundManager.Ins.Coin();
    }
}
