using UnityEngine;

/// <summary>
/// Thrown sickle: lobbed through its Rigidbody2D, so gravity bends it into an arc; on a hit it does
/// what a shuriken does.
/// </summary>
public class PlayerSickle : PlayerSyuriken
{
    public void Setup(int damage, Vector2 velocity, float dir)
    {
        // It does not fly by a speed of its own; its one hit gets a fresh attack number.
        Setup(GameManager.Ins.mPlayer.GetAtkNo(), damage, Vector2.zero, dir);
        GetComponent<Rigidbody2D>().velocity = velocity;
    }
}
