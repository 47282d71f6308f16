/*
 * Wraps the ProCamera2D components on this camera object behind a static instance, so other code
 * can add the player as a target, toggle focus, boundaries and shake, and reposition the camera
 * after a death. Start disables rooms and forward focus. Update turns them back on about 0.1
 * seconds after AddPlayerTarget, so the first snap to the player happens before those extensions
 * act. The death path is a coroutine that keeps rooms and boundaries off for two frames while the
 * player and camera are moved, then restores them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.UI;
using UnityEngine.UIElements;
using Steamworks;
using Image = UnityEngine.UI.Image;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class mCameraManager : MonoBehaviour
    {

        /// <summary>
        /// Assigned in Start, so calls made through it before this object's Start has run find
        /// null.
        /// </summary>
        static public mCameraManager Ins;
        ProCamera2DCameraWindow mWindow;
        ProCamera2DForwardFocus mForward;
        ProCamera2D mProCam;
        ProCamera2DShake mShake;
        ProCamera2DRooms mRoom;
        ProCamera2DNumericBoundaries mBoundaries;

        /// <summary>
        /// Built from the player's position with z set to -1, but this Vector2 keeps only x and y.
        /// </summary>
        Vector2 PlayerPos;
        /// <summary>
        /// Seconds counted since AddPlayerTarget; reset to zero once it passes 0.1.
        /// </summary>
        float FameCnt;
        /// <summary>
        /// True from AddPlayerTarget until the delay elapses; Update does nothing while it is
        /// false.
        /// </summary>
        bool isSet;

        void Start()
        {
            Ins = this;
            mProCam = GetComponent<ProCamera2D>();
            mWindow = GetComponent<ProCamera2DCameraWindow>(); 
            mForward = GetComponent<ProCamera2DForwardFocus>();
            mShake = GetComponent<ProCamera2DShake>();
            mBoundaries = GetComponent<ProCamera2DNumericBoundaries>();
            mRoom = GetComponent<ProCamera2DRooms>();

            if (mRoom != null) mRoom.enabled = false;
            if (mForward != null) mForward.enabled = false;

            // Relies on GameManager.Ins already being set when this Start runs.
            GameManager.Ins.mCamera = GetComponent<Camera>();
        }

        /// <summary>
        /// Finds the object named "Player" and appends a new target entry for it. With noLeap
        /// false, the camera jumps straight to the player instead of moving there.
        /// </summary>
        public void AddPlayerTarget(bool noLeap = false)
        {
            GameObject target = GameObject.Find("Player");
            PlayerPos = new Vector3(target.transform.position.x, target.transform.position.y, -1);

            CameraTarget cameraTarget = new CameraTarget();
            cameraTarget.TargetTransform = target.transform;
            mProCam.CameraTargets.Add(cameraTarget);

            if (!noLeap)
            {
                mProCam.MoveCameraInstantlyToPosition(PlayerPos);
            }

            // Starts the short delay in Update that re-enables rooms and forward focus.
            isSet = true;
        }

        void Update()
        {
            if (!isSet) return;

            FameCnt += Time.deltaTime;
            if (FameCnt > 0.1f)
            {
                FameCnt = 0;
                isSet = false;
                if (mRoom != null)  mRoom.enabled = true;
                if (mForward != null)  mForward.enabled = true;
            }
        }

        public void SetPlayerFocus(bool f)
        {
            mWindow.enabled = f;
            mForward.enabled = f;
        }

        public void Shake(int index)
        {
            mShake.Shake(index);
        }

        public void EnableBoundaries(bool f)
        {
            mBoundaries.enabled = f;
        }

        
        public void PlayerDeathCamera(Transform player, Vector2 targetPos)
        {
            StartCoroutine(WarpPlayer(player, targetPos));
        }

        private IEnumerator WarpPlayer(Transform player, Vector2 targetPos)
        {
            player.position = targetPos;

            if (mRoom != null)  mRoom.enabled = false;
            mBoundaries.enabled = false;

            // Lets one frame pass after the player is moved, with rooms and boundaries already
            // off.
            yield return null;

            // Removes the player's target entry and adds it again, then snaps the camera to the
            // new spot.
            mProCam.RemoveCameraTarget(player);
            mProCam.AddCameraTarget(player);
            mProCam.MoveCameraInstantlyToPosition(targetPos);

            
            // Keeps rooms and boundaries off for one more frame, then restores both and enters
            // room index 0.
            yield return null;
            if (mRoom != null)  mRoom.enabled = true;
            mBoundaries.enabled = true;
            
            if (mRoom != null) mRoom.EnterRoom(0);
        }

    }
}
