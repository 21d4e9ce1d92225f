/*
 * Marker interface that declares no members.
 */
namespace VELMELIX.Entity.Passables
{
    public interface IColliderIgnorer
    {
    }
}
