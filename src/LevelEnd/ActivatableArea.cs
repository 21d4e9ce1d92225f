/*
 * Marks an end-stage area as reached. Any collider carrying an ICharacter that enters recolors the
 * area's child changer with the serialized color, and leaving flags the child animation handler so
 * the fall can play.
 */
using System;
using UnityEngine;
using VELMELIX.Animations;
using TMPro;

namespace VELMELIX.Entity.Environment.LevelEnd {
    public class ActivatableArea : MonoBehaviour {
        [SerializeField] private Color _color;

        [SerializeField] private TextMeshProUGUI areaIndex;
        
        private EndStageAnimationEventHandler _animationEventHandler;

        public int index { get; }
        public ActivatableArea nextOne { get; private set; }

        protected virtual void Awake()
        {
            _animationEventHandler = GetComponentInChildren<EndStageAnimationEventHandler>();
        }
        
        private void OnTriggerEnter(Collider other)
        {
            if (other.TryGetComponent<ICharacter>(out var character))
            {
                Activate(_color, other.transform.position);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            // The exit sets the fall flag only when an animation event handler was found in Awake;
            // otherwise the exit is ignored.
            if (other.TryGetComponent<ICharacter>(out _) && _animationEventHandler)
                _animationEventHandler.shouldFall = true;
        }

        protected virtual void Activate(Color c, Vector3 pos)
        {
            GetComponentInChildren<EndStageAreaChanger>()?.ChangeColor(c);
        }
    }
}
