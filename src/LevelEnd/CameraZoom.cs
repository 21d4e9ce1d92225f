/*
 * ZoomInEnd starts a coroutine that waits delay plus duration seconds of scaled time, then invokes
 * onComplete if one was given.
 */
using System;
using System.Collections;
using UnityEngine;

namespace VELMELIX.Utility
{
    public class CameraZoom : MonoBehaviour
    {
        public void ZoomInEnd(float delay = 0f, float duration = 0f, Action onComplete = null)
        {
            StartCoroutine(Zoom(delay + duration, onComplete));
        }

        private IEnumerator Zoom(float time, Action onComplete)
        {
            // WaitForSeconds follows Time.timeScale and stops if this GameObject is deactivated;
            // in that case onComplete never runs.
            yield return new WaitForSeconds(time);
            onComplete?.Invoke();
        }
    }
}
