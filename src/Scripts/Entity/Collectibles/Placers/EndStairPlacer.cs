/*
 * A stair placer for the level end whose attraction needs only the end component check and the
 * color check, without the count and direction tests. It ignores collisions while going back only
 * when it is the holder's first placer.
 */
using VELMELIX.Entity.Inputs;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Placers
{
    public class EndStairPlacer : CollectiblePlacer
    {
        [SerializeField]
        private Collider ground;

        public override bool SetCollisionWhileGoingBack(Collider collider, int playerCollectibleCount, bool shouldIgnore)
        {
            // The caller's flag is replaced: ignoring happens only for the first placer.
            shouldIgnore = this == PlayerCollectibleHolder.FirstPlacer.placer;
            return base.SetCollisionWhileGoingBack(collider, playerCollectibleCount, shouldIgnore);
        }

        protected override bool OnSameColor(Color color, Collider c)
        {
            return Color != c.GetComponent<ICollectible>().MaterialsMainColor;
        }

        protected override bool OnCollectibleEnd(Collider collider)
        {
            var b = collider.transform.parent.GetComponent<WhileLerpCollectiblesLastChildEnd>();
            // Unlike the base check, any parent end component passes, whatever its XMultiplier,
            // and the last placer before the gate always passes.
            return IsLastOneBeforeGate || b != null;
        }

        protected override bool CheckPlayerCanAttract(Color color, Collider collider, Vector3 forward,
            int playerCollectibleCount)
        {
            return OnCollectibleEnd(collider) && OnSameColor(color, collider);
        }
    }
}
