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
		}
		private void ShopCanvasOnOnShopCanvasEnableOrDisable(bool obj)
		{
		}
		private void OnDestroy()
		{
		}
	}
}
