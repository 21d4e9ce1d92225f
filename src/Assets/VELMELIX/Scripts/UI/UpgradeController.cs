/*
 * Stores item levels in PlayerPrefs keyed by enum name, e.g. Speed2; an unset item reads 0.
 */
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public static class UpgradeController
    {
        public static int GetLevel(ItemType item) => PlayerPrefs.GetInt(item.ToString());

        public static void Upgrade(ItemType item, int level) => PlayerPrefs.SetInt(item.ToString(), level);
    }
}
