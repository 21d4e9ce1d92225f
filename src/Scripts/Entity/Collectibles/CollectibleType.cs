/*
 * Collectible kinds. Unity stores enums as ints, so Cube is 0 and ColorBall is 1, and reordering
 * them changes serialized values.
 */
namespace VELMELIX.Entity.Collectibles
{
    public enum CollectibleType
    {
        Cube,
        ColorBall
    }
}
