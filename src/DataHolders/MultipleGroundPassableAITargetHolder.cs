/*
 * Passable-target holder with an inspector-set array of bridge AI targets, which supplies the
 * required Awake.
 */
namespace VELMELIX.DataHolders
{
using VELMELIX.Entity.AITargets;
using UnityEngine;

public class MultipleGroundPassableAITargetHolder : PassableAITargetHolderBase
{
    [SerializeField]
    private AITarget[] passableBridges;
    protected override void Awake()
    {
    }
}
}
