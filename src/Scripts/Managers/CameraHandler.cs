/*
 * Singleton set in Awake that stores the current CameraMode; Mode starts at Play, the enum's first
 * value.
 */
using UnityEngine;

namespace VELMELIX.Managers
{
    public class CameraHandler : MonoBehaviour
    {
        public static CameraHandler Instance { get; private set; }

        public CameraMode Mode { get; set; }

        private void Awake()
        {
            Instance = this;
        }
    }
}
