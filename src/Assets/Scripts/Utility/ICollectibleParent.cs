namespace VELMELIX.Entity
{
    public interface ICollectibleParent
    {
        AtlasHolderSO CollectibleColor { get; }
    }
}
