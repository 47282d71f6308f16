/*
 * Pauses objects that carry this component by disabling every enabled Behaviour in their
 * hierarchy, and later re-enables that same set. CallPause finds active instances through
 * FindObjectsOfType, while Resume walks the static list that Start fills and OnDestroy empties.
 * The stored array also serves as the paused flag, so a repeated pause or resume does nothing.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace HitStopAnim
{
    public class Pause : MonoBehaviour       
    {
        /// <summary>
        /// Shared by all instances; holds each one from its Start until it is destroyed.
        /// </summary>
        static List<Pause> targets = new List<Pause>();
        /// <summary>
        /// Behaviours disabled by the last pause; null means not paused.
        /// </summary>
        Behaviour[] pauseBehavs;


        private void Start()
        {
            targets.Add(this);
        }

        private void OnDestroy()
        {
            targets.Remove(this);
        }


        void OnPause()
        {
            

            if (pauseBehavs != null)
            {
                return;
            }

            // Captures only behaviours that are currently enabled, so any that were already off
            // stay off after resume. The set includes this Pause component itself.
            pauseBehavs = Array.FindAll<Behaviour>(GetComponentsInChildren<Behaviour>(), obj => obj == null ? false : obj.enabled);
            foreach (Behaviour behav in pauseBehavs)
            {
                behav.enabled = false;
            }
        }

        void OnResume()
        {
            if (pauseBehavs == null)
            {
                return;
            }
            foreach (Behaviour behav in pauseBehavs)
            {
                behav.enabled = true;
            }
            pauseBehavs = null;
        }


        public static void CallPause()
        {
            var pauses = FindObjectsOfType<Pause>();
            foreach (Pause p in pauses)
            {
                Debug.Log(p.gameObject.name);
                if (p != null)
                {
                    p.OnPause();
                }
            }
        }



        public static void Resume()
        {
            foreach (Pause target in targets)
            {
                target.OnResume();
            }
        }
    }
}
