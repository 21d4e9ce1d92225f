/*
 * Passable contract: a height, its PassableInformation, and a CheckCanPass test that uses
 * direction, collider, color and prior interaction.
 */
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public interface IPassable
    {
        float Height { get; }
        PassableInformation PassableInformation { get; }
        bool CheckCanPass(Vector3 forward, Collider other, Color color, bool hasInteractedAlready);
    }
}
