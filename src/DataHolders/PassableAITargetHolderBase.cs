/*
 * Abstract component base that exposes an array of passable AI targets, which only subclasses can
 * assign, and makes each subclass define Awake.
 */
namespace VELMELIX.DataHolders
{
using VELMELIX.Entity.AITargets;
using UnityEngine;

public abstract class PassableAITargetHolderBase : MonoBehaviour
{
    public IAITarget[] passables { get; protected set; }

    protected abstract void Awake();

    public IAITarget GetBestOptionUpToColor(Color c)
    {
        return null;
    }
}
}
