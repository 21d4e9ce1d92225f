using VELMELIX.Entity;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnds
{
    public class EndPassableHolder : MonoBehaviour
    {
        private ParticleSystem[] _particleSystems;

        private void Awake()
        {
        }

        public void Init()
        {
        }
    }
}
