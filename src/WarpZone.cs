/*
 * Teleports the player to mTarget while they stand in this trigger and the input check passes,
 * then resets the ProCamera2D setup. The coroutine disables the rooms and numeric boundaries
 * extensions and moves the player. Over the next frames it swaps the camera target and snaps the
 * camera, then re-enables both extensions and enters room 1.
 */
using System.Collections;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class WarpZone : MonoBehaviour {
    public GameObject mTarget;

    public ProCamera2D mProCamera2D;
    public ProCamera2DRooms mProCameraRooms;
    public ProCamera2DNumericBoundaries mProCameraNumericBoundarise;

    public bool mIsEnabe;
    private float time = 0f;
    public bool IsRoll;
    void Update()
    {
        if (IsRoll)
        {
            // Spins half a degree per frame, so the speed follows the frame rate.
            this.transform.Rotate(0, 0, -0.5f);
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {

            if (GameManager.Ins.mInput.ButtonDownUp(true) == true)
            {
                StartCoroutine(WarpPlayer(collision.transform));
            }
        }
    }

    IEnumerator WarpPlayer(Transform player)
    {
        player.position = mTarget.transform.position;

        mProCameraRooms.enabled = false;
        mProCameraNumericBoundarise.enabled = false;

        yield return null;

        mProCamera2D.RemoveCameraTarget(player, 0);
        mProCamera2D.AddCameraTarget(player, 1, 1, 0);
        mProCamera2D.MoveCameraInstantlyToPosition(mTarget.transform.position);

        yield return null;

        mProCameraRooms.enabled = true;
        mProCameraNumericBoundarise.enabled = true;

        mProCameraRooms.EnterRoom(1);
    }
}
