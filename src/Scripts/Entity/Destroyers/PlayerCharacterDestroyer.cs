/*
 * The player's version of the destroyer clears its collectibles, breaks its roll balls, then
 * raises OnPlayerEliminated, which the level-end behaviour turns into the fail flow.
 */
using System;
using VELMELIX.Actions.Events.Environment.LevelEnd;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Actions.Movement;
using VELMELIX.UI;
using UnityEngine;

namespace VELMELIX.Entity.Destroyers
{
    public class PlayerCharacterDestroyer : CharacterDestroyerBase
    {
        public static event Action OnPlayerEliminated;
        protected override void Act()
        {
            var col = GetComponentInParent<CharacterCollectibleHandler>();
            // The roll handler is searched below this object, not below the collectible handler as
            // in the AI variant.
            var rollCollectibleHandler = GetComponentInChildren<RollCollectibleHandler>();
           col.DestroyCollectibleFixedTime(col.stage.Count + 1);
           rollCollectibleHandler?.BreakBalls();
             OnPlayerEliminated?.Invoke();
        }
    }
}
