/*
 * Enables the linked BoxCollider2D when a Player-tagged collider enters this trigger, unless the
 * title is open, the game is paused or the player's UI is open.
 */
using UnityEngine;

public class BossPreColiderOn : MonoBehaviour
{
    public BoxCollider2D mBosCollider;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Title.Ins != null)
        {
            if (Title.Ins.IsOpen())
            {
                return;
            }
        }

        if (GameManager.Ins.mIsPause)
        {
            return;
        }
        if (GameManager.Ins.mPlayer.IsOpenUI())
        {
            return;
        }
        if (collision.tag == "Player")
        {
            mBosCollider.enabled = true;
        }
    }
}
