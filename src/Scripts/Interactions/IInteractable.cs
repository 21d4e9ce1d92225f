/*
 * Exposes a read-only Speed value.
 */
namespace VELMELIX.Interactions
{
    public interface IInteractable
    {
        float Speed { get; }
    }
}
