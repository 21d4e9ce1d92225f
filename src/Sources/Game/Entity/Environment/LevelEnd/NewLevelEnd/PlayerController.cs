/*
 * Player mover that records jumpHeight, radius and rotationSpeed in Awake and restores them in
 * ResetDefaults; it acts as its own IPlayerMover.
 */
using UnityEngine;
using VELMELIX.Actions.Movement;

namespace GameCore
{
    public class PlayerController : MonoBehaviour, IMover<Vector3, CharacterController>, IPlayerMover
    {
        public float jumpHeight;
        public float radius;
        public float rotationSpeed;

        private Vector3 _defaults;

        public IPlayerMover PlayerMover => this;

        private void Awake()
        {
            // The values held at Awake become the defaults, packed as x, y and z; calling
            // ResetDefaults before Awake sets all three to zero.
            _defaults = new Vector3(jumpHeight, radius, rotationSpeed);
        }

        public void ResetDefaults()
        {
            jumpHeight = _defaults.x;
            radius = _defaults.y;
            rotationSpeed = _defaults.z;
        }
    }
}
