/*
 * Contract to push an object from a position with a given radius and strength, optionally upwards.
 */
using UnityEngine;

namespace VELMELIX.Interactions
{
    public interface IForcable
    {
        void Force(Vector3 position, float radius, float strength, bool upwards);
    }
}
