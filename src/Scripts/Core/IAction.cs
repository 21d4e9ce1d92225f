/*
 * An action that reports its ActionType and can be cancelled.
 */
namespace VELMELIX.Core
{
    public interface IAction
    {
        ActionType ActionType { get; }
        void Cancel();
    }
}
