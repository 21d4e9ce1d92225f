/*
 * Mutable holder for one CollectiblePlacer reference.
 */
using VELMELIX.Entity.Collectibles.Placers;

namespace VELMELIX.Entity.Collectibles
{
    public class PlacerInfo
    {
        public CollectiblePlacer placer;
    }
}
