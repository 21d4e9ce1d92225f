/*
 * Base for pooled objects: each instance registers ReturnToPool for GameEnd on Awake and
 * unregisters it on OnDestroy.
 */
using VELMELIX.Core;
using UnityEngine;

public abstract class Reusable : MonoBehaviour, IReusable
{
	public abstract void Reuse();
	/// <summary>
	/// Subclasses that override this must call base to keep the registration.
	/// </summary>
	protected virtual void Awake()
	{
		EventDelegator.RegisterEvent(GameFlow.GameEnd, ReturnToPool);
	}
	protected virtual void OnDestroy()
	{
		EventDelegator.UnRegisterEvent(GameFlow.GameEnd, ReturnToPool);
	}
	protected abstract void ReturnToPool();
}
