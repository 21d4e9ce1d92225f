/*
 * Camera modes: Play and Menu.
 */
namespace VELMELIX.Managers
{
    public enum CameraMode
    {
        Play,
        Menu
    }
}
