/*
 * Moves across the ground plane: direction.x maps to x and direction.y to z, scaled by Speed and
 * frame time. For example, (0, 1) at speed 4 and 1/60 s moves about 0.067 forward.
 */
using UnityEngine;

namespace VELMELIX.Actions.Movement
{
    public class CharacterControllerMovementBase : MovementBase
    {
        public void MovePlayer(Vector2 direction, bool forced)
        {
            transform.position += new Vector3(direction.x, 0f, direction.y) * (Speed * Time.deltaTime);
        }
    }
}
