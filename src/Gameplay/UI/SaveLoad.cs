using UnityEngine;

namespace Assets.Scripts.Data
{
    public static class SaveLoad
    {
        public static readonly SavedGame savedGame = new SavedGame();

        private static SkinObject[] skins = { };
        private static CollectableObject[] collectables = { };
        private static ColorChange[] colors = { };

        public static SkinObject[] LoadSkins() => PlayerPrefs.HasKey("Blobs") ? skins : new SkinObject[0];

        public static CollectableObject[] LoadCollectables() => PlayerPrefs.HasKey("Collectables") ? collectables : new CollectableObject[0];

        public static ColorChange[] LoadColors() => PlayerPrefs.HasKey("Colors") ? colors : new ColorChange[0];

        public static void SaveSkins(SkinObject[] value) => PlayerPrefs.SetInt("Blobs", (skins = value).Length);

        public static void SaveCollectables(CollectableObject[] value) => PlayerPrefs.SetInt("Collectables", (collectables = value).Length);

        public static void SaveColors(ColorChange[] value) => PlayerPrefs.SetInt("Colors", (colors = value).Length);

        public static void Save() => PlayerPrefs.Save();
    }
}
