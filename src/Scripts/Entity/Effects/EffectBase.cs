/*
 * Abstract MonoBehaviour base; subclasses must implement IEffect's Play and Stop.
 */
using UnityEngine;

namespace VELMELIX.Entity.Effects
{
    public abstract class EffectBase : MonoBehaviour, IEffect
    {
        public abstract void Play();
        public abstract void Stop();
    }
}
