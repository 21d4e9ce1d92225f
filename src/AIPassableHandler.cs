/*
 * Handles passables for characters that are not the player. Each successful pass increments the
 * stage counter before the shared stage-change logic runs. Leaving a passable hides its mesh when
 * it carries this character's color.
 */
using System;
using VELMELIX.Actions.Movement;
using VELMELIX.Constants;
using VELMELIX.DataHolders;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Environment;
using UnityEngine;
using UnityEngine.Events;

namespace VELMELIX.Entity.Passables
{
    public class AIPassableHandler : CharacterPassableHandler
    {
        public static event Action<ICharacterPassableHandler> OnPassableTriggerExit;
        public static event Action<ICharacterPassableHandler> OnPassableTriggerEnter;
		private MovementBase _movementBase;

        protected override void Awake()
        {
            base.Awake();
            _movementBase = GetComponent<MovementBase>();
        }


        #region Events

        protected override void ChangeStage(IPassable passable)
        {
            // The index is increased before the base call, so the stage index that the base
            // broadcasts already counts this pass.
            stageIndex++;
            base.ChangeStage(passable);
        }

        protected override void OnExitPassable(IPassableTrigger passableTrigger)
        {
            if (passableTrigger.PassableInformation.CharacterColor == color)
                passableTrigger.PassableInformation.MeshGameObject.SetActive(false);
        }

        #endregion
    }
}
