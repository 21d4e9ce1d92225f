/*
 * Holds the atlas asset that gives a collectible its color.
 */
namespace VELMELIX.Entity
{
    public class CollectibleParent
    {
        public AtlasHolderSO CollectibleColor { get; set; }
    }
}
