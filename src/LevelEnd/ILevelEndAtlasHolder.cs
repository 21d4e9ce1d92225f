/*
 * Interface for objects that expose an AtlasHolderSO asset.
 */
namespace VELMELIX.Entity.Environment.LevelEnd
{
    public interface ILevelEndAtlasHolder
    {
        AtlasHolderSO AtlasHolderSO { get; }
    }
}
