/*
 * Marker interface with no members.
 */
namespace VELMELIX.Entity.Environment.LevelEnd
{
    public interface IStandingStage
    {
    }
}
