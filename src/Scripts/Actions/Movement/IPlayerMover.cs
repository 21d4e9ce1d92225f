/*
 * Interface with one method, ResetDefaults; PlayerController implements it.
 */
namespace VELMELIX.Actions.Movement
{
    public interface IPlayerMover
    {
        void ResetDefaults();
    }
}
