/*
 * Generic interface over position and controller types that exposes an IPlayerMover.
 */
namespace VELMELIX.Actions.Movement
{
    public interface IMover<TPosition, TController>
    {
        IPlayerMover PlayerMover { get; }
    }
}
