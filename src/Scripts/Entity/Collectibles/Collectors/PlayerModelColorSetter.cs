namespace VELMELIX.Entity.Collectibles.Collectors
{
    public class PlayerModelColorSetter
    {
        public PlayerModelColorSetter(CharacterCollectibleHandler handler)
        {
        }
    }
}
