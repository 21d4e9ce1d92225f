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
            get => effects?.GetValueOrDefault(particleName);
        }

        #region Init

        private void GetEffects()
        {

        }
        #endregion

        public void CallRandomEffect()
        {
              
        }
    }
}
