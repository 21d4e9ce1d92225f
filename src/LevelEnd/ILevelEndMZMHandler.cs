namespace VELMELIX.Entity.Environment.LevelEnd
{
    public interface ILevelEndMZMHandler
    {
        AtlasHolderSO AtlasHolderSO { get; }
    }
}
