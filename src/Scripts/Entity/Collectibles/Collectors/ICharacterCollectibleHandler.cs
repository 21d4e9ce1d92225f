/*
 * Contract for a character's collectible carrier: the collected count, the mutable list of
 * collectibles, its CollectorParent, its skinned mesh, and the MonoBehaviour behind it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Collectors
{
    public interface ICharacterCollectibleHandler
    {
        int CollectedCount { get; }
        List<ICollectible> Collectibles { get; }
        CollectorParent CollectorParent { get; }
        SkinnedMeshRenderer SkinnedMesh { get; }
        MonoBehaviour GetCharacterScriptRef();
    }
}
