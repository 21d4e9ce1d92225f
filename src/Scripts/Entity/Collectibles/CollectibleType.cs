namespace VELMELIX.Entity.Collectibles
{
    public enum CollectibleType
    {
        ColorBall
    }
}
