/*
 * An effect that starts and stops the ParticleSystem on the same object.
 */
using UnityEngine;

namespace VELMELIX.Entity.Effects
{
    public class PoofEffect :EffectBase
    {
        private ParticleSystem poff;
        private void Awake()
        {
            poff = GetComponent<ParticleSystem>();
        }

        public override void Play() => poff.Play();

        public override void Stop() => poff.Stop();
    }
}
