/*
 * Puts the current skin for holderType on this UI element. If the skin controller returns a
 * prefab, a copy is parented here and nothing else is done. Otherwise the Image shows the sprite
 * and follows later skin changes. A null sprite leaves the element unchanged.
 */
using VELMELIX.Utility;
using UnityEngine;
using UnityEngine.Assertions;

namespace VELMELIX.UI
{
    public class UISkinSetter : MonoBehaviour
    {
        [SerializeField] private SkinType holderType;

        private void Awake()
        {
            GameObject obj;
            Sprite sprite = MaterialCollectionSkinController.Instance.GetSprite(holderType, out obj);

            if (sprite == null)
            {
                return;
            }

            if (obj != null)
            {
                var go = Instantiate(obj);
                // Passing false keeps the prefab's local position, rotation and scale under this
                // parent.
                go.transform.SetParent(transform, false);
                return;
            }

            GetComponent<UnityEngine.UI.Image>().sprite = sprite;

            var skinObject = MaterialCollectionSkinController.Instance.GetSkinObject(holderType);
            // The skin-change handler is subscribed only on the sprite path. OnDestroy
            // unsubscribes on every path.
            skinObject.OnSkinChange += SkinObjectOnOnSkinChange;
        }

        private void OnDestroy()
        {
            var skinObject = MaterialCollectionSkinController.Instance.GetSkinObject(holderType);
            skinObject.OnSkinChange -= SkinObjectOnOnSkinChange;
        }

        private void SkinObjectOnOnSkinChange(int arg1, SkinType arg2)
        {
            GameObject obj;
            // This uses the type passed by the event, not holderType, and ignores any prefab that
            // comes back.
            GetComponent<UnityEngine.UI.Image>().sprite = MaterialCollectionSkinController.Instance.GetSprite(arg2, out obj);
        }
    }
}
