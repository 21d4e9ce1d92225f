/*
 * Persists unlock state for skins, collectables and colors in PlayerPrefs as JSON, with one key
 * per category. Saving maps each item to a name and an unlocked flag inside a SavedList wrapper;
 * loading reads that wrapper back and builds fresh ScriptableObject instances from it. The typed
 * Save methods only set strings, and the parameterless Save flushes PlayerPrefs to disk.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Data
{
    public static class SaveLoad
    {
        public static readonly SavedGame savedGame = new SavedGame();

        [Serializable]
        private class SavedItem
        {
            public string name;
            public bool unlocked;
        }

        /// <summary>
        /// JsonUtility cannot serialize a bare array as the top-level value, so the items are
        /// wrapped in this class.
        /// </summary>
        [Serializable]
        private class SavedList
        {
            public SavedItem[] items;
        }

        public static SkinObject[] LoadSkins() => Load<SkinObject>("Blobs");

        public static CollectableObject[] LoadCollectables() => Load<CollectableObject>("Collectables");

        public static ColorChange[] LoadColors() => Load<ColorChange>("Colors");

        /// <summary>
        /// Skins are named by SkinName, while collectables and colors are named by ReturnName().
        /// </summary>
        public static void SaveSkins(SkinObject[] value) => Save("Blobs", value, skin => skin.SkinName);

        public static void SaveCollectables(CollectableObject[] value) => Save("Collectables", value, collectable => collectable.ReturnName());

        public static void SaveColors(ColorChange[] value) => Save("Colors", value, color => color.ReturnName());

        public static void Save() => PlayerPrefs.Save();

        /// <summary>
        /// Example: two skins, A unlocked and B locked, are stored under key Blobs as
        /// {"items":[{"name":"A","unlocked":true},{"name":"B","unlocked":false}]}.
        /// </summary>
        private static void Save<T>(string key, T[] value, Func<T, string> name) where T : Unlockable =>
            PlayerPrefs.SetString(key, JsonUtility.ToJson(new SavedList { items = value.Select(item => new SavedItem { name = name(item), unlocked = item.unlocked }).ToArray() }));

        /// <summary>
        /// A missing key returns an empty array rather than null. The loaded objects are new
        /// instances, not the objects that were saved; only their name and unlocked flag carry
        /// over.
        /// </summary>
        private static T[] Load<T>(string key) where T : Unlockable =>
            PlayerPrefs.HasKey(key) ? JsonUtility.FromJson<SavedList>(PlayerPrefs.GetString(key)).items.Select(Create<T>).ToArray() : new T[0];

        private static T Create<T>(SavedItem item) where T : Unlockable
        {
            var created = ScriptableObject.CreateInstance<T>();
            created.name = item.name;
            created.unlocked = item.unlocked;
            // Save reads a skin's name from SkinName, so setting it here lets a loaded skin be
            // saved again under the same name.
            if (created is SkinObject skin) skin.SkinName = item.name;
            return created;
        }
    }
}
