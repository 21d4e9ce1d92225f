/*
 * Character kinds; Player is the only value.
 */
namespace VELMELIX.Entity
{
    public enum CharacterType
    {
        Player
    }
}
