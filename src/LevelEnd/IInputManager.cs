/*
 * Contract to switch input handling on or off through SetEnabled.
 */
namespace VELMELIX.Entity.Control
{
    public interface IInputManager
    {
        void SetEnabled(bool enabled);
    }
}
