/*
 * Each frame, sets a wind particle system's emission rate from a movement component's Speed,
 * capped at maxEmissionRate. For example, a speed of 12 with a cap of 8 gives 8.
 */
using DG.Tweening;
using VELMELIX.Actions.Movement;
using UnityEngine;

namespace VELMELIX.Entity.Effects
{
    public class WindParticle :MonoBehaviour,IEmissionChanger
    {
        [SerializeField] private float maxEmissionRate;
        public ParticleSystem.EmissionModule wind;
        private MovementBase _movementBase;
        private void Awake()
        {
            // The search starts at the parent, so it can find this object, its siblings or their
            // children.
            _movementBase = transform.parent.GetComponentInChildren<MovementBase>();
        }

        private void Update()
        {
            SetEmission();
        }

        public void SetEmission()
        {
            // EmissionModule is a struct view onto the particle system, so setting rateOverTime on
            // this copy still changes the system.
            wind = GetComponent<ParticleSystem>().emission;
            wind.rateOverTime = Mathf.Min(_movementBase.Speed, maxEmissionRate);
        }
    }

    public interface IEmissionChanger
    {
        void SetEmission();
    }
}
