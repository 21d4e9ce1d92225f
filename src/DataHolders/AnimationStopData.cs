/*
 * Read-only holder for whether an animation can stop itself, and its duration.
 */
namespace VELMELIX.DataHolders
{
using VELMELIX.Entity.AITargets;

public class AnimationStopData
{
    public bool CanStopItself { get; }
    public float Duration { get; }
}
}
