/*
 * Static atlas lookup: both methods return ColorHolder.GetAtlas(index), so the result depends only
 * on index, whatever stage, character type or bonus type is passed.
 */
using VELMELIX.DataHolders;
using VELMELIX.Entity;
using VELMELIX.Entity.Collectibles;

namespace VELMELIX.Managers
{
    public static class ResourceManager
    {
        public static AtlasHolderSO GetAtlas(int index, int stage, CharacterType characterType)
        {
            return ColorHolder.GetAtlas(index);
        }

        public static AtlasHolderSO GetAtlass(int index, BonusItem.Type type)
        {
            return ColorHolder.GetAtlas(index);
        }
    }
}
