/*
 * Interface with no members to implement.
 */
namespace VELMELIX.Entity.Collectibles.Collectors
{
    public interface IHapticHolder
    {
    }
}
