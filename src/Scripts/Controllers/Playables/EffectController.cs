/*
 * Gathers every IEffect component under the child named Effects, including inactive ones, and keys
 * them by GameObject name. They can then be fetched by name or one can be played at random.
 */
using System.Collections.Generic;
using VELMELIX.Entity.Effects;
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class EffectController : MonoBehaviour
    {
        private Transform effectParent;

        private Dictionary<string, IEffect> effects;
        private void Awake()
        {
            GetEffects();
        }

        public IEffect this[string particleName]
        {
            // An unknown name gives null rather than throwing.
            get => effects?.GetValueOrDefault(particleName);
        }

        #region Init

        private void GetEffects()
        {
            effectParent = transform.Find("Effects");
            effects = new Dictionary<string, IEffect>();
            foreach (var effect in effectParent.GetComponentsInChildren<IEffect>(true))
                effects[((Component)effect).name] = effect;
        }
        #endregion

        public void CallRandomEffect()
        {
            var list = new List<IEffect>(effects.Values);
            list[Random.Range(0, list.Count)].Play();
        }
    }
}
