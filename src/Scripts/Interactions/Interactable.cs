/*
 * Tracks whether a character is standing normally, crossing a bridge or has fallen, using the
 * triggers it enters and leaves. On entering a trigger it caches components from the other
 * collider, then handles the first case that matches: a bridge exit marker, a falling rock, or a
 * point that spawns by collected count. Leaving a bridge area while not marked as in-bridge counts
 * as a fall. FixInteraction later reports recovery through the static OnFall event.
 */
using VELMELIX.Entity.Collectibles.Collectors;
using System;
using VELMELIX.Utility;
using UnityEngine;
using VELMELIX.Actions.Movement;
using VELMELIX.Controllers.Playables;

namespace VELMELIX.Interactions
{
    public class Interactable : MonoBehaviour, IInteractable
    {
        public enum InteractionStatus
        {
            Normal,
            FellDown,
            InBridge
        }

        /// <summary>
        /// Static, so subscribers receive falls from every instance. The bool is true when a rock
        /// makes the character fall and false when FixInteraction recovers it.
        /// </summary>
        public static event Action<IInteractable, bool> OnFall;
        public IColorSelector Hitter { get; private set; }
        private ICharacterCollectibleHandler CollectibleHandler { get; set; }
        private IForcable IForcable { get; set; }
        public InteractionStatus _interactionStatus { get; private set; }
        public Vector3 bridgeOutPosition { get; private set; }
        public AnimationController AnimationController { get; private set; }
        private const float ExplosionRadius = 35;
        private const float ExplosionStrength = 300.25f;

        private void Awake()
        {
            _interactionStatus = InteractionStatus.Normal;
        }

        private void OnTriggerEnter(Collider other)
        {
            // These are overwritten on every trigger entry, so they become null whenever the
            // latest collider lacks the component.
            Hitter = other.GetComponent<IColorSelector>();
            CollectibleHandler = other.GetComponent<ICharacterCollectibleHandler>();
            IForcable = other.GetComponent<IForcable>();
            // Assigned only while still null, so the first animation controller found is kept
            // across later entries.
            AnimationController ??= other.GetComponentInParent<AnimationController>();

           
            if (other.TryGetComponent(out OutOfBridge outOfBridge))
            {
                _interactionStatus = InteractionStatus.InBridge;
                bridgeOutPosition = outOfBridge.transform.parent.transform.position;
                return;
            }

            // The push from this object's position happens on every rock hit that has an
            // IForcable. A fall is marked only when the rock's data is convex, but the fall
            // animation and RockInteract run either way.
            if (other.TryGetComponent(out RockFall rockFall))
            {
                if(IForcable != null)
                {
                    IForcable.Force(transform.position, ExplosionRadius, ExplosionStrength, true);
                }

                if (rockFall.rockLord.dataRef.convex)
                {
                    _interactionStatus = InteractionStatus.FellDown;
                    OnFall?.Invoke(this, true);
                }

                if (AnimationController != null) AnimationController.Play("fall");

                rockFall.RockInteract();
                return;
            }


            // Fertilization receives the collected count only when the point has an IInteractable
            // in its parents, a collectible handler was cached, and the same collider also carries
            // SpawnActions.
            if (!other.TryGetComponent(out Point point)) return;

            var interactable = point.GetComponentInParent<IInteractable>();
          

            if (interactable == null || CollectibleHandler == null)
                return;

            if (other.TryGetComponent(out SpawnActions spawnActions))
                spawnActions.Fertilization(CollectibleHandler.CollectedCount);
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.TryGetComponent(out OnBridge _))
            {
                // Status is InBridge only after an OutOfBridge entry, so leaving an OnBridge area
                // from Normal status marks the character as fallen.
                if (_interactionStatus == InteractionStatus.InBridge)
                {
                    _interactionStatus = InteractionStatus.Normal;
                    return;
                }

                _interactionStatus = InteractionStatus.FellDown;
            }
        }

        public void FixInteraction()
        {
            // Only a fallen character recovers. The status stays FellDown here, so each later call
            // raises OnFall with false again.
            if (_interactionStatus == InteractionStatus.FellDown)
            {
                OnFall?.Invoke(this, false);
                if (AnimationController != null)
                {
                    AnimationController.Play("falldown");
                }
            }
        }

        [SerializeField] private float speed;

        public float Speed => speed;

        public void StartInteraction()
        {
        }
    }
}
