/*
 * Stores the collectible handler that can be acted on, the behaviour handler, the passable
 * handler, the movement and the color in the partial class's members. It does no checks, so null
 * arguments are stored as given.
 */
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Passables;
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public partial class AIHackData
    {
        public AIHackData(ICharacterCollectibleHandler hackableCollectibleHandler, AIBehaviourHandler behaviourHandler,
            ICharacterPassableHandler characterPassableHandler, MovementBase movementBase, Color color)
        {
            HackableCollectibleHandler = hackableCollectibleHandler;
            BehaviourHandler = behaviourHandler;
            CharacterPassableHandler = characterPassableHandler;
            MovementBase = movementBase;
            this.color = color;
        }
    }
}
