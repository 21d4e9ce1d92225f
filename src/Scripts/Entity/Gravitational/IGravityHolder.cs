/*
 * Write-only interface for setting kinematic state and velocity.
 */
using UnityEngine;

namespace VELMELIX.Entity.Gravitational
{
    public interface IGravityHolder
    {
        bool InAction { set; }
        Vector3 velocity { set; }
    }
}
