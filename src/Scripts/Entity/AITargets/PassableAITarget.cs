/*
 * Makes a passable target every collectible placer beneath it, plus a collectible position holder
 * appended last.
 */
using System.Linq;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Passables;

namespace VELMELIX.Entity.AITargets
{
    public class PassableAITarget : AITarget
    {
        protected void Awake()
        {
            type = Type.Passable;
            // A CollectiblePositionHolder must exist in this object or its children, or reading
            // its transform fails.
            targets = GetComponentsInChildren<ICollectiblePlacer>().Select(p => p.transform)
                .Append(GetComponentInChildren<CollectiblePositionHolder>().transform).ToArray();
        }
    }
}
