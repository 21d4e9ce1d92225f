/*
 * Upgradable item kinds; UpgradeController uses each name as a PlayerPrefs key.
 */
namespace VELMELIX.Controllers.Playables
{
    public enum ItemType
    {
        Speed2
    }
}
