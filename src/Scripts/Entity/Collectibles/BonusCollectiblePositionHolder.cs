/*
 * Subclass of CollectiblePositionHolder that adds no members.
 */
namespace VELMELIX.Entity.Collectibles
{
    public class BonusCollectiblePositionHolder : CollectiblePositionHolder
    {
    }
}
