/*
 * Exposes the IColorSelector that belongs to a character.
 */
namespace VELMELIX.Entity.Collectibles.Collectors
{
    public interface ICharacterCollectibleHandlerEndGame
    {
        IColorSelector ColorSelector { get; }
    }
}
