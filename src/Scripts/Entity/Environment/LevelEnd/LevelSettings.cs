/*
 * Per-level component holding serialized level data, an objective, bonus height, reward and
 * velocity; VibrateEnd fires a light-impact haptic.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class LevelSettings : MonoBehaviour
    {
        public LevelData data = new LevelData();
        public float objective;
        public float bonusHeight;
        public int bonusReward;
        public Vector3 bonusDeadVelocity;

        public void SetSpawnPoint()
        {
        }

        public void VibrateEnd()
        {
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
        }
    }
}
