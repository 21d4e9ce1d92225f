/*
 * Interface for objects that expose a character collectible handler.
 */
using VELMELIX.Entity.Collectibles.Collectors;

namespace VELMELIX.Entity
{
    public interface ICharacterComponentHolder
    {
        ICharacterCollectibleHandler CharacterCollectibleHandler { get; }
    }
}
