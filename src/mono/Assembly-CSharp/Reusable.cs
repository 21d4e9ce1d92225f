using VELMELIX.Core;
using UnityEngine;

public abstract class Reusable : MonoBehaviour, IReusable
{
	public abstract void Reuse();
	protected virtual void Awake()
	{
	
	}
	protected virtual void OnDestroy()
	{
	
	}
	protected abstract void ReturnToPool();
}
