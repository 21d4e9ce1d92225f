/*
 * Raises the static OnShopCanvasEnableOrDisable with true on enable and false on disable, so
 * listeners can follow shop visibility without holding a reference.
 */
using System;
using UnityEngine;

namespace VELMELIX.UI
{
    public class ShopCanvas : MonoBehaviour
    {
        public static event Action<bool> OnShopCanvasEnableOrDisable;

        private void OnEnable()
        {
            OnShopCanvasEnableOrDisable?.Invoke(true);
        }

        private void OnDisable()
        {
            OnShopCanvasEnableOrDisable?.Invoke(false);
        }
    }
}
