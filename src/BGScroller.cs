/*
 * Moves a background by a fraction of the camera's movement each frame, which gives a parallax
 * effect.
 */
using UnityEngine;

public class BGScroller : MonoBehaviour
{
    [SerializeField] public Transform cameraTransform;   // 追従するカメラの Transform
    /// <summary>
    /// With scrollSpeed.x at 0.5, a 2-unit camera move shifts the background 1 unit; 1 keeps it
    /// fixed on screen and 0 leaves it fixed in the world.
    /// </summary>
    [SerializeField] private Vector2 scrollSpeed;        // 背景のスクロール速度

    private Vector3 previousCameraPosition;              // カメラの前回位置

    private void Start()
    {
        // カメラが未設定なら、メインカメラを使用
        if (cameraTransform == null)
        {
            cameraTransform = Camera.main.transform;
        }

        previousCameraPosition = cameraTransform.position;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the delta includes any camera movement made during
    /// Update this frame.
    /// </summary>
    private void LateUpdate()
    {
        // カメラの移動量を計算
        Vector3 deltaMovement = cameraTransform.position - previousCameraPosition;

        // 背景を移動（カメラ移動を一部反映、比率はscrollSpeedで調整）
        transform.position += new Vector3(
            deltaMovement.x * scrollSpeed.x,
            deltaMovement.y * scrollSpeed.y,
            0
        );

        // 次のフレームのために位置を保存
        previousCameraPosition = cameraTransform.position;
    }
}
