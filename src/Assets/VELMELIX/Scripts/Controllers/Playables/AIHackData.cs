/*
 * Holds the references one AI character needs while its speed and mesh colour are changed: its
 * collectible, behaviour and passable handlers, its movement, its interactable, its target finder
 * and the base colour of its mesh.
 */
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Passables;
using VELMELIX.Interactions;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public partial class AIHackData
    {
        public ICharacterCollectibleHandler HackableCollectibleHandler { get; }
        public AIBehaviourHandler BehaviourHandler { get; }
        public ICharacterPassableHandler CharacterPassableHandler { get; }
        public MovementBase MovementBase { get; }
        public IInteractable Interactable;

        /// <summary>
        /// This is a writable field because AIHackHandler.Awake sets it after the object is
        /// constructed.
        /// </summary>
        public TargetFinder Finder;
        public Color color { get; }
    }
}
