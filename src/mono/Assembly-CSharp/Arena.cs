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
		

	}


	public static ICollectiblePositionHolder GetNext(ICollectiblePositionHolder collectibleHandler)
	{
		return null;
	}

	public static PassableHolder GetPassableHolderFromIndex(int i)
	{
		return null;


	}

	private static ICollectiblePositionHolder[] _holders;

	[SerializeField]
	private Vector3 spawnPosition;
}
