/*
 * AI target contract: its Transform, a Wwise event reference for its sound, and its IPassable.
 */
using VELMELIX.Entity.Passables;
using UnityEngine;

namespace VELMELIX.Entity.AITargets
{
    public interface IAITarget
    {
        Transform Transform { get; }
        WwiseEventReference EventSound { get; }
        IPassable Passable { get; }
    }
}
