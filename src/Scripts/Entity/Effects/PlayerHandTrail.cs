/*
 * Shows or hides the player's hand trail by toggling its TrailRenderer with no fade, so Stop cuts
 * the trail at once.
 */
using UnityEngine;

namespace VELMELIX.Entity.Effects
{
    public class PlayerHandTrail :MonoBehaviour,IEffect
    {
        private TrailRenderer trailRenderer;
        private void Awake()
        {
            trailRenderer = GetComponent<TrailRenderer>();
        }

        public void Play()
        {
            trailRenderer.enabled = true;
        }

        public void Stop()
        {
            trailRenderer.enabled =false;
        }
    }
}
