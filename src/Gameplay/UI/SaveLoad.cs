using UnityEngine;

namespace Assets.Scripts.Data
{
    public static class SaveLoad
    {
        public static readonly SavedGame savedGame = new SavedGame();

        private static SkinObject[] skins = { };
        private static CollectableObject[] collectables = { };
        private static ColorChange[] colors = { };

        public static SkinObject[] LoadSkins() => skins;

        public static CollectableObject[] LoadCollectables() => collectables;

        public static ColorChange[] LoadColors() => colors;

        public static void SaveSkins(SkinObject[] value) => skins = value;

        public static void SaveCollectables(CollectableObject[] value) => collectables = value;

        public static void SaveColors(ColorChange[] value) => colors = value;

        public static void Save() => PlayerPrefs.Save();
    }
}
