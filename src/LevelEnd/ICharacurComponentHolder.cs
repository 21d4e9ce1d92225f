using VELMELIX.Entity.Collectibles.Collectors;

namespace VELMELIX.Entity
{
    public interface ICharacurComponentHolder
    {
        ICharacterCollectibleHandler CharacterCollectibleHandler { get; }
    }
}
