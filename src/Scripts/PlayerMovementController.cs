/*
 * Turns held arrow keys into a direction each frame and drives the CharacterControllerMovementBase
 * on the same GameObject, which Awake caches. Each frame with input raises OnInputCallback, raises
 * OnMovementStart once until IsFirstMove is set true again, faces the input and moves. SetEnabled
 * toggles the component, which stops Update and with it all input handling.
 */
using System;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.Control;
using UnityEngine;

namespace VELMELIX.Entity
{
    public class PlayerMovementController : MonoBehaviour, IInputReceiver, IInputManager
    {
        public static PlayerMovementController Instance { get; private set; }

        public event Action OnMovementStart;
        public event Action<Vector2> OnInputCallback;

        public bool IsFirstMove { get; set; } = true;

        private CharacterControllerMovementBase _movementBase;

        private void Awake()
        {
            Instance = this;
            _movementBase = GetComponent<CharacterControllerMovementBase>();
        }

        private void Update()
        {
            // Opposite keys cancel each other: holding up and right gives (1,1), while holding
            // left and right gives an x of 0.
            var input = new Vector2(Axis("right", "left"), Axis("up", "down"));
            if (input == Vector2.zero) return;
            OnInputCallback?.Invoke(input);
            if (IsFirstMove)
            {
                IsFirstMove = false;
                OnMovementStart?.Invoke();
            }
            // Input is non-zero here, so forward is never set to a zero vector.
            transform.forward = new Vector3(input.x, 0f, input.y);
            // Normalizing keeps diagonals at straight-line speed: (1,1) becomes about (0.71,0.71).
            _movementBase.MovePlayer(input.normalized, false);
        }

        public void SetEnabled(bool enabled) => this.enabled = enabled;

        private static float Axis(string positive, string negative) => (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f);
    }
}
