// Stand-in for the ProCamera2D asset: keeps its camera targets and moves the camera to follow the
// first one; shakes only print a line. It does no rendering.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The asset's timeline action, named from the global namespace.</summary>
public enum PC2DAddOrRemoveCameraTarget { AddTarget, RemoveTarget }

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1, TargetInfluenceV = 1;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        public CameraTarget AddCameraTarget(Transform target, float influenceH = 1, float influenceV = 1, float duration = 0)
        {
            var t = new CameraTarget { TargetTransform = target, TargetInfluenceH = influenceH, TargetInfluenceV = influenceV };
            CameraTargets.Add(t);
            return t;
        }

        public void RemoveCameraTarget(Transform target, float duration = 0)
            => CameraTargets.RemoveAll(t => t.TargetTransform == target);

        public void MoveCameraInstantlyToPosition(Vector2 pos)
            => transform.position = new Vector3(pos.x, pos.y, transform.position.z);

        void LateUpdate()
        {
            CameraTargets.RemoveAll(t => t.TargetTransform == null);
            // Snaps to the first target only; the real camera smoothly follows the
            // influence-weighted mix of all targets.
            if (CameraTargets.Count > 0) MoveCameraInstantlyToPosition(CameraTargets[0].TargetTransform.position);
        }
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        public static ProCamera2DShake Instance;
        void Awake() { Instance = this; }
        /// <summary>
        /// Only logs here; the real ProCamera2D shakes the camera with that preset.
        /// </summary>
        public void Shake(int presetIndex) => Debug.Log("camera: shake " + presetIndex);
    }

    public class ProCamera2DRooms : MonoBehaviour
    {
        public int CurrentRoomIndex = -1;
        public void EnterRoom(int roomIndex) => CurrentRoomIndex = roomIndex;
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour { }
    public class ProCamera2DCameraWindow : MonoBehaviour { }
    public class ProCamera2DForwardFocus : MonoBehaviour { }
}
