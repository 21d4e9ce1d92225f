using VELMELIX.Entity.Collectibles.Collectors;
using UnityEngine;
namespace VELMELIX.Core
{
	public class CameraFollow : MonoBehaviour
	{
		private Transform toFollow;
		private ICharacterCollectibleHandler handler;
		[SerializeField]
		private DataHolders.TransformInterpolater _transformInterpolater;
		private float sensivity = 5f;
		private void Start()
		{
		}
		private void FindPlayer()
		{
		}
		private void LateUpdate()
		{
		}
		public void ChangeToFollow(Transform t)
		{
		}
	}
}
