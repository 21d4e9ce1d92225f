/*
 * Player version of passable handling. Each successful pass increments the stage, reports it
 * through OnPlayerStageChange, and starts a coroutine that keeps moving the player forward until
 * any input arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VELMELIX.Actions.Movement;
using VELMELIX.Constants;
using VELMELIX.DataHolders;
using VELMELIX.Entity.Environment;
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public class PlayerPassableHandler : CharacterPassableHandler
    {
        public static event Action<int> OnPlayerStageChange;
        private CharacterControllerMovementBase _movementBase;
        private IInputReceiver _inputReceiver;
        private bool _forceForward;
        private Coroutine _goForward;

        protected override void Awake()
        {
            base.Awake();
            _movementBase = GetComponent<CharacterControllerMovementBase>();
            _inputReceiver = GetComponent<IInputReceiver>();
            // Any input clears the flag, which ends the forced-forward loop on its next frame.
            _inputReceiver.OnInputCallback += (_) => _forceForward = false;
        }

        protected override void ChangeStage(IPassable passable)
        {
            stageIndex++;
            base.ChangeStage(passable);
            OnPlayerStageChange?.Invoke(StageIndex);
            _inputReceiver.IsFirstMove = false;
            // Stopping the previous run keeps only one forward coroutine alive when passes happen
            // back to back.
            if (_goForward != null) StopCoroutine(_goForward);
            _goForward = StartCoroutine(GoForwardUntilExitPassable());
        }

        private IEnumerator GoForwardUntilExitPassable()
        {
            _forceForward = true;
            while (_forceForward)
            {
                // Moves with Vector2.up input once per frame until input clears the flag.
                _movementBase.MovePlayer(Vector2.up, true);
                yield return null;
            }
        }

        [SerializeField] private bool isCurrentPlayer = true;

        public bool IsCurrentPlayer => isCurrentPlayer;

        public void JumpHandle()
        {
        }
    }
}
