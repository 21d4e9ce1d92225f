/*
 * Exposes a read-only Unity Color value.
 */
using UnityEngine;

namespace VELMELIX.Utility
{
    public interface IColorSetter
    {
        Color color { get; }
    }
}
