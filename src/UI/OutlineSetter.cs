/*
 * Hides this object's outline while the shop or chest canvas event reports true and shows it again
 * on false. Objects flagged as UI skip the subscription, so their outline is left as it is. Both
 * events share one handler.
 */
using UnityEngine;
using EPOOutline;
namespace VELMELIX.UI
{
	public class OutlineSetter : MonoBehaviour
	{
		private Outlinable outline;
		[SerializeField]
		private bool isUi;
		private void Awake()
		{
			outline = GetComponent<Outlinable>();
			if (isUi) return;
			ShopCanvas.OnShopCanvasEnableOrDisable += ShopCanvasOnOnShopCanvasEnableOrDisable;
			ChestCanvas.OnChestCanvasEnableOrDisable += ShopCanvasOnOnShopCanvasEnableOrDisable;
		}
		private void ShopCanvasOnOnShopCanvasEnableOrDisable(bool obj)
		{
			outline.enabled = !obj;
		}
		private void OnDestroy()
		{
			ShopCanvas.OnShopCanvasEnableOrDisable -= ShopCanvasOnOnShopCanvasEnableOrDisable;
			ChestCanvas.OnChestCanvasEnableOrDisable -= ShopCanvasOnOnShopCanvasEnableOrDisable;
		}
	}
}
