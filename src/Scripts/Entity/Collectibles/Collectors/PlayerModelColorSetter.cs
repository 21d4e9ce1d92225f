/*
 * Links a CharacterCollectibleHandler to the IColorSelector on its own GameObject or its children,
 * and does nothing if there is none.
 */
namespace VELMELIX.Entity.Collectibles.Collectors
{
    public class PlayerModelColorSetter
    {
        public PlayerModelColorSetter(CharacterCollectibleHandler handler)
        {
            var selector = handler.GetComponentInChildren<IColorSelector>();
            if (selector == null) return;
            selector.OnColorSet += handler.ColorSelectorOnOnColorSet;
            // Applies an atlas that was set earlier right away, because OnColorSet only reports
            // later changes.
            if (selector.so != null) handler.ColorSelectorOnOnColorSet(selector.so);
        }
    }
}
