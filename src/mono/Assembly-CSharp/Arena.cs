/*
 * Caches, on Awake, the collectible-position holders and passable holders found under this object
 * into static arrays. Other code can then step through holders in hierarchy order and fetch
 * passables by index. The class also exposes a serialized spawn position.
 */
using UnityEngine;
using VELMELIX.Entity.Environment;
using VELMELIX.Entity.Passables;

public class Arena : MonoBehaviour
{
	public Vector3 SpawnPos
	{
		get
		{
			return this.spawnPosition;
		}
	}

	
	private void Awake()
	{
		_holders = GetComponentsInChildren<ICollectiblePositionHolder>();
		_passableHolders = GetComponentsInChildren<PassableHolder>();

	}


	public static ICollectiblePositionHolder GetNext(ICollectiblePositionHolder collectibleHandler)
	{
		// IndexOf gives -1 for an unknown holder, so i becomes 0 and the first holder is returned.
		// After the last holder, i equals Length and the result is null.
		int i = System.Array.IndexOf(_holders, collectibleHandler) + 1;
		return i < _holders.Length ? _holders[i] : null;
	}

	public static PassableHolder GetPassableHolderFromIndex(int i)
	{
		// The index is not range-checked here.
		return _passableHolders[i];


	}

	/// <summary>
	/// Static, so the most recently awakened Arena replaces the arrays for all callers.
	/// </summary>
	private static ICollectiblePositionHolder[] _holders;

	private static PassableHolder[] _passableHolders;

	[SerializeField]
	private Vector3 spawnPosition;
}
