/*
 * MonoBehaviour singleton; Awake stores the newest instance in the static Instance, so a
 * later-awakened copy replaces an earlier one.
 */
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class MusicPlayer : MonoBehaviour
    {
        public static MusicPlayer Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void Stop()
        {
        }
    }
}
