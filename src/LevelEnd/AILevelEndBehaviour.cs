/*
 * Ends a level for the AI variant of the main level end. When the character reaches an end
 * passable, it may re-enable input and announce a kick-out. When the end sequence finishes, it
 * broadcasts the current color pair, records the stage completion and advances the stage counter.
 * Color tracking is moved onto the selector of the handler found among this object's children.
 */
using System;
using VELMELIX.Entity.Environment.LevelEnd;
using UnityEngine;
using VELMELIX.Animations;
using VELMELIX.Data;
using VELMELIX.Data.ThirdParty.GameAnalytics;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Control;
using SuperPupSystems.Helper;
using VELMELIX.GoldenRush;
using VELMELIX.Interactions;
using VELMELIX.Managers;
using VELMELIX.Sound;
using VELMELIX.Utility;
using UnityEngine.Serialization;
using ColorSelector = VELMELIX.Entity.Environment.ColorSelector;

namespace VELMELIX.Entity.Environment.LevelEnd {
    public class AILevelEndBehaviour : MainLevelEndBehaviour {
        private IInteractable _interactable;
        
        public static event Action<Color, Color> OnDestroyFromFall;
        public static event Action OnPlayerKickOut;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // This undoes the subscription that base.OnEnable just made on the selector from
            // Awake, so the callback is attached only to the child handler's selector.
            _colorSelector.OnColorSet -= ColorSelectorOnOnColorSet;
            CharacterCollectibleHandler = GetComponentInChildren<ICharacterCollectibleHandler>();
            (CharacterCollectibleHandler as ICharacterCollectibleHandlerEndGame).ColorSelector.OnColorSet += ColorSelectorOnOnColorSet;
        }
        
        protected override void OnTriggerEndPassable(bool standings)
        {
            if (standings)
            {
                // Input is re-enabled here only on the first stage, and only when the end passable
                // sits under an IStandingStage.
                if (VELMELIXUserData.CurrentStage == 0)
                    ServiceLocator.Get<IInputManager>().SetEnabled(true);

                OnPlayerKickOut?.Invoke();
            }
        }

        protected override void End()
        {
            Debug.Log("AI end");
            base.End();
            InLevelEnd = true;
            OnDestroyFromFall?.Invoke(color, mat.color);

            // Analytics gets the one-based level number before the zero-based stage counter
            // advances: at stage 0 it reports level 1 and the counter becomes 1.
            GameAnalyticsManager.Instance.CompleteLevel(VELMELIXUserData.CurrentStage + 1);
            VELMELIXUserData.CurrentStage++;
        }
        
        protected override void OnFall()
        {
            OnDestroyFromFall?.Invoke(color, mat.color);
        }

    }
}
