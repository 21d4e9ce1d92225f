/*
 * Contract for any object that can build and return a Unity Bounds on request.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public interface IBoundHolder
    {
        Bounds GenerateBounds();
    }
}
