/*
 * Kinds of reusable objects; Collectible is the only value.
 */
namespace VELMELIX.Core
{
    public enum ReusableType
    {
        Collectible
    }
}
