/*
 * Level-end screens Win and Revive; inside this namespace the name hides UnityEngine.Screen.
 */
namespace VELMELIX.Entity.Environment.LevelEnd
{
    public enum Screen
    {
        Win,
        Revive
    }
}
