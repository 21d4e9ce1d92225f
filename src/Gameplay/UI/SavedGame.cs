/*
 * Stores the player's last chosen skin, collectable and color indices, plus their states, in
 * PlayerPrefs. The index getters return 0 when nothing is saved. The state properties are
 * write-only, so this class cannot read them back.
 */
using UnityEngine;

namespace Assets.Scripts.Data
{
    public class SavedGame
    {
        /// <summary>
        /// Each key is the property's own name via nameof, so renaming a property silently moves it
        /// to a new, empty key.
        /// </summary>
        public int lastUsedSkinIndex
        {
            get => PlayerPrefs.GetInt(nameof(lastUsedSkinIndex), 0);
            set => PlayerPrefs.SetInt(nameof(lastUsedSkinIndex), value);
        }

        public int lastUsedCollectableIndex
        {
            get => PlayerPrefs.GetInt(nameof(lastUsedCollectableIndex), 0);
            set => PlayerPrefs.SetInt(nameof(lastUsedCollectableIndex), value);
        }

        public int lastUsedColorIndex
        {
            get => PlayerPrefs.GetInt(nameof(lastUsedColorIndex), 0);
            set => PlayerPrefs.SetInt(nameof(lastUsedColorIndex), value);
        }

        public int lastSkinState
        {
            set => PlayerPrefs.SetInt(nameof(lastSkinState), value);
        }

        public int lastCollectableState
        {
            set => PlayerPrefs.SetInt(nameof(lastCollectableState), value);
        }

        public int lastColorState
        {
            set => PlayerPrefs.SetInt(nameof(lastColorState), value);
        }
    }
}
