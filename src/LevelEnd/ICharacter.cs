/*
 * Marker interface with no members.
 */
namespace VELMELIX.Entity
{
    public interface ICharacter
    {
    }
}
