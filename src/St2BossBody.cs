/*
 * Shakes the camera through the mCameraManager on GameManager's camera, passing 1.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class St2BossBody : MonoBehaviour
{
    public void CameraShake()
    {
        GameManager.Ins.mCamera.GetComponent<mCameraManager>().Shake(1);
    }
}
