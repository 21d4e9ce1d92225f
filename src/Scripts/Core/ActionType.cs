/*
 * Action kinds; Movement is the only value.
 */
namespace VELMELIX.Core
{
    public enum ActionType
    {
        Movement
    }
}
