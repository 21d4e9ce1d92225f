/*
 * Interface that declares no members.
 */
namespace VELMELIX.States.AIBehaviourStates
{
    public interface ITargetHolder
    {
    }
}
