/*
 * Singleton lookup of skins; Awake records the last-awakened instance. GetSkinObject indexes skins
 * by the enum's integer value, so skins must be ordered like SkinType, and an out-of-range value
 * throws.
 */
using UnityEngine;

namespace VELMELIX.UI
{
    public class MaterialCollectionSkinController : MonoBehaviour
    {
        public static MaterialCollectionSkinController Instance { get; private set; }

        [SerializeField] private SkinObject[] skins;

        private void Awake()
        {
            Instance = this;
        }

        public SkinObject GetSkinObject(SkinType type) => skins[(int)type];

        /// <summary>
        /// Returns the sprite and hands back the holder object through out.
        /// </summary>
        public Sprite GetSprite(SkinType type, out GameObject holder)
        {
            var skin = GetSkinObject(type);
            holder = skin.SkinHolderObj;
            return skin.SkinSprite;
        }
    }
}
