/*
 * Enum of two player stage kinds: Walkable and Wheelable.
 */
namespace VELMELIX.Controllers.Playables
{
    public enum PlayerStageType
    {
        Walkable,
        Wheelable
    }
}
