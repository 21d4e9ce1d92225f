/*
 * Wraps PlayerPrefs integer values in static properties, each bound to a fixed key. When a key is
 * unset, the getter returns a default: Level returns 2, AvarageHitCount returns
 * MyConstants.DefaultMaxHitPoint, and the others return 0. The setters only write through
 * PlayerPrefs.SetInt and never call PlayerPrefs.Save.
 */
using UnityEngine;

namespace VELMELIX.Save
{
    public static class SaveSystem
    {
        private const string playedLevelCount = "PlayedLevelCount";
        private const string avarageHit = "AvarageHit";
        private const string levelSave = "level";
        private const string lastKeyTookLevelIndex = "lastKeyTookLevelIndex";
        private const string lastPromptIndex = "lastPromptIndex";

        private const string interstitialAB = "Interstitials";
        private const string newGame = "NewGame";
        private const string endLevel = "EndLevel";
        private const string startType = "No_Ads_RV";

        public static int Level
        {
            // On a first run with no saved level, this returns 2 rather than 0 or 1.
            get => PlayerPrefs.GetInt(levelSave, 2);
            set => PlayerPrefs.SetInt(levelSave, value);
        }

        public static int PlayedLevelCount
        {
            // With no explicit default, PlayerPrefs returns 0 for an unset key.
            get => PlayerPrefs.GetInt(playedLevelCount);
            set => PlayerPrefs.SetInt(playedLevelCount, value);
        }

        public static int AvarageHitCount
        {
            get => PlayerPrefs.GetInt(avarageHit, MyConstants.DefaultMaxHitPoint);
            set => PlayerPrefs.SetInt(avarageHit, value);
        }

        public static int LastKeyTookLevelIndex
        {
            get => PlayerPrefs.GetInt(lastKeyTookLevelIndex, 0);
            set => PlayerPrefs.SetInt(lastKeyTookLevelIndex, value);
        }

        public static int LastPromptIndex
        {
            get => PlayerPrefs.GetInt(lastPromptIndex, 0);
            set => PlayerPrefs.SetInt(lastPromptIndex, value);
        }

        public static int NewGame
        {
            get => PlayerPrefs.GetInt(newGame, 0);
            set => PlayerPrefs.SetInt(newGame, value);
        }

        public static int EndLevelAb
        {
            get => PlayerPrefs.GetInt(endLevel, 0);
            set => PlayerPrefs.SetInt(endLevel, value);
        }


        /// <summary>
        /// These three have no setter here, and an unset key reads 0. CurrentThemeIndex uses an
        /// inline key instead of a constant.
        /// </summary>
        public static int Interstitials => PlayerPrefs.GetInt(interstitialAB);
        public static int NoAdsRV => PlayerPrefs.GetInt(startType);
        public static int CurrentThemeIndex => PlayerPrefs.GetInt("CurrentTheme");
    }
}
