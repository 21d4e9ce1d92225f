/*
 * Caches every particle system on this object and its children in Awake, then starts them all when
 * Init is called, so Init must come after Awake.
 */
using VELMELIX.Entity;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnds
{
    public class EndPassableHolder : MonoBehaviour
    {
        private ParticleSystem[] _particleSystems;

        private void Awake()
        {
            _particleSystems = GetComponentsInChildren<ParticleSystem>();
        }

        public void Init()
        {
            foreach (var particle in _particleSystems)
                particle.Play();
        }
    }
}
