/*
 * Plays the camera's Animation clip after switching off its CameraFollow. Both references are
 * static and set in Awake, so any code can call Play without holding this component.
 */
using VELMELIX.Core;
using TMPro;
using UnityEngine;
using UnityEngine.Video;

namespace VELMELIX.Utility
{
    public class CameraAnimation : MonoBehaviour
    {
        private static Animation animation;
        public static CameraFollow _cameraFollow;


        private void Awake()
        {
            animation = GetComponent<Animation>();
            _cameraFollow = GetComponent<CameraFollow>();
        }


        public static void Play()
        {
            _cameraFollow.enabled = false;
            animation.Play();
        }
    }
}
