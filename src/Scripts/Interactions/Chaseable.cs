/*
 * Caches the collectible handler on the same object in Awake. Then, on each physics step that
 * another collider stays inside this trigger, it checks that collider for an IAITarget component.
 */
using System;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles.Collectors;
using UnityEngine;

namespace VELMELIX.Interactions
{
    public class Chaseable : MonoBehaviour
    {
        public event Action<IAITarget, int> OnChaseableFound;
        private ICharacterCollectibleHandler _collectibleHandler;

        private void Awake()
        {
            _collectibleHandler = GetComponent<ICharacterCollectibleHandler>();
        }

        private void OnTriggerStay(Collider other)
        {
            if (!other.TryGetComponent<IAITarget>(out var character)) return;
        }
    }
}
