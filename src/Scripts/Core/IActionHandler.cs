/*
 * Starts actions, cancels the current one, and finds an action by its ActionType.
 */
namespace VELMELIX.Core
{
    public interface IActionHandler
    {
        void StartAction(IAction action);
        void CancelCurrentAction();
        IAction GetActionByType(ActionType type);
    }
}
