/*
 * Game-flow phases used as EventDelegator keys: Start and GameEnd.
 */
namespace VELMELIX.Core
{
    public enum GameFlow
    {
        Start,
        GameEnd
    }
}
