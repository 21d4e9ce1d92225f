/*
 * When an AI character is eliminated, this clears its collected items, breaks its roll balls and
 * raises the shared elimination event. Nothing happens if no CharacterCollectibleHandler is found
 * above it.
 */
using VELMELIX.Actions.Events.Environment.LevelEnd;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Entity.Destroyers
{
    public class AICharacterDestroyer :CharacterDestroyerBase
    {
        protected override void Act()
        {
            var col = GetComponentInParent<CharacterCollectibleHandler>();
            var rollCollectibleHandler = col ? col.GetComponentInChildren<RollCollectibleHandler>() : null;
            if (col)
            {
                col.DestroyCollectibleFixedTime(col.stage.Count + 1);
                rollCollectibleHandler?.BreakBalls();
                EliminationEvents.OnEliminated?.Invoke();
            }


        }
    }
}
