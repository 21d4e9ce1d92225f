using System;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Passables;

namespace VELMELIX.Entity.AITargets
{
    public class PassableAITarget : AITarget
    {
        protected void Awake()
        {
            type = Type.Passable;
            targets = Array.ConvertAll(GetComponentsInChildren<ICollectiblePlacer>(), p => p.transform);
        }
    }
}
