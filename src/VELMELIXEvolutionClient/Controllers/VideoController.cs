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
        }


        public static void Play()
        {
        }
    }
}
