/*
 * Keeps the camera trailing the player character at a fixed offset, easing toward it each frame.
 * Start finds the player through its collectible handler and records the starting camera-to-target
 * offset. LateUpdate then moves toward the target plus that offset, and ChangeToFollow swaps the
 * target while keeping the same offset.
 */
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity;
using UnityEngine;
namespace VELMELIX.Core
{
	public class CameraFollow : MonoBehaviour, ICharacterComponentHolder
	{
		private Transform toFollow;
		private ICharacterCollectibleHandler handler;
		[SerializeField]
		private DataHolders.TransformInterpolater _transformInterpolater;
		private float sensivity = 5f;
		private Vector3 offset;
		public ICharacterCollectibleHandler CharacterCollectibleHandler
		{
			get
			{
				// Retries the lookup on first access, so callers still get the handler when Start
				// ran before the player existed.
				if (handler == null) FindPlayer();
				return handler;
			}
		}
		private void Start()
		{
			FindPlayer();
			// The offset is captured only here, so if no target is found at Start it stays zero.
			if (toFollow) offset = transform.position - toFollow.position;
		}
		private void FindPlayer()
		{
			handler = FindObjectOfType<PlayerCharacterCollectibleHandler>();
			if (handler != null) toFollow = handler.GetCharacterScriptRef().transform;
		}
		private void LateUpdate()
		{
			// The factor is sensivity times the frame time: at 60 fps it is 5 × 0.0167 ≈ 0.083, so
			// the camera covers about 8% of the remaining gap per frame.
			if (toFollow)
				transform.position = Vector3.Lerp(transform.position, toFollow.position + offset, sensivity * Time.deltaTime);
		}
		public void ChangeToFollow(Transform t)
		{
			toFollow = t;
		}
	}
}
