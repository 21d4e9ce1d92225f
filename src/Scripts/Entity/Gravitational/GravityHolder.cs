/*
 * Write-only bridge to the nearest Rigidbody on this object or a parent: InAction sets isKinematic
 * and velocity sets its velocity.
 */
using UnityEngine;

namespace VELMELIX.Entity.Gravitational
{
    public class GravityHolder : MonoBehaviour, IGravityHolder
    {
        public bool InAction
        {
            set => GetComponentInParent<Rigidbody>().isKinematic = value;
        }

        public Vector3 velocity
        {
            set => GetComponentInParent<Rigidbody>().velocity = value;
        }
    }
}
