/*
 * A placer that pulls a character's collectible onto its blocker. Activate runs the checks in
 * CheckPlayerCanAttract. On success, it moves the collectible to the blocker and, once the move
 * ends, registers this placer with the collectible and restarts its forward movement. Subclasses
 * change the attraction checks and the collision handling used while going back.
 */
using VELMELIX.Entity.Environment.LevelEnd;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Placers
{
    public class CollectiblePlacer : MonoBehaviour, ICollectiblePlacer, IColorChanger
    {
        protected const float ColorLerpDuration = 0.35f;

        [SerializeField]
        protected Collider blocker;
        
        [SerializeField]
        private BoxCollider trigger;
        
        [SerializeField]
        protected MeshRenderer renderer;

        public Color Color { get; private set; }

        public bool IsLastOneBeforeGate { get; set; }

        [SerializeField] 
        private Transform collisionIgnoreRef;

        private void Awake()
        {
            SetProps();
        }

        private void SetProps()
        {
            // Lifts the blocker to half its scaled box height. A box size.y of 2 with local scale
            // y of 3 puts it at local y 3.
            blocker.transform.localPosition =
                blocker.transform.localPosition
                    .ChangeY(blocker.GetComponent<BoxCollider>().size.y * blocker.transform.localScale.y / 2);
        }

        public bool Activate(Color color, Collider collider, Vector3 position, int playerCollectibleCount)
        {
            if (CheckPlayerCanAttract(color, collider, position, playerCollectibleCount))
            {
                //Stop player and attract
                var playerCollectible = collider.GetComponent<ICollectible>();
                playerCollectible.StopGoingForward();

                //Set target
                playerCollectible.CurrentTargetIndex = 1;

                playerCollectible.ChangeTarget(
                    blocker.transform.position.ChangeY(blocker.bounds.extents.y * blocker.transform.localScale.y * 2));
                
                playerCollectible.Mover.LerpWhileDistance(blocker.transform.position);
                // This runs only after the lerp to the blocker finishes, so the collectible is
                // handed over in place.
                playerCollectible.Mover.OnTargetLerpEnd += () =>
                {
                    playerCollectible.CollectibleHolder(new[] { this }, collider, renderer.GetComponent<MeshRenderer>().material, Color);
                    playerCollectible.StartGoingForward();
                };
                return true;
            }

            return false;
        }

        public virtual void ChangeColor(Color color)
        {
            var current = Color;
            // Color is a property and cannot be passed by ref, so a local copy goes through
            // LerpColor and is written back.
            this.LerpColor(ref current, color, ColorLerpDuration);
            Color = current;
        }

        protected virtual bool CheckPlayerCanAttract(Color color, Collider collider, Vector3 forward, int playerCollectibleCount)
        {
            // All four checks must pass. && stops at the first failure, so later GetComponent
            // lookups are skipped.
            return CheckCollectibleCount(collider, playerCollectibleCount) && CheckDotProduct(collider, forward, playerCollectibleCount) 
                                                                           && OnCollectibleEnd(collider) && OnSameColor(color, collider);
        }
        
        protected bool CheckCollectibleCount(Collider collider, int playerCollectibleCount)
        {
            // Passes when this is the last placer before the gate or the collider carries a
            // PlayerLevelEndBehaviour. Otherwise the collectible's count must be at least the
            // player's count, which must exceed 1. For example, 3 against 2 passes, but any count
            // against 1 fails.
            return IsLastOneBeforeGate || (collider.GetComponent<ICollectible>().CollectibleCount >= playerCollectibleCount && playerCollectibleCount > 1) 
                    || collider.GetComponent<PlayerLevelEndBehaviour>() != null;
        }  

        protected bool CheckDotProduct(Collider collider, Vector3 forward, int playerCollectibleCount)
        {
            // Groups as (dot >= 0 and count > 1) or IsLastOneBeforeGate, so the last placer before
            // the gate passes regardless of direction.
            return Vector3.Dot(
                       collider.transform.position -
                       transform.position,
                       -forward) >= 0
                   && playerCollectibleCount > 1 || IsLastOneBeforeGate;
        }

        protected virtual bool OnCollectibleEnd(Collider collider)
        {
            var b = collider.transform.parent.GetComponent<WhileLerpCollectiblesLastChildEnd>();
            // Requires the collider's parent to have the end component with an XMultiplier above
            // 1.
            return b != null && b.XMultiplier > 1f;
        }

        protected virtual bool OnSameColor(Color color, Collider c)
        {
            // Passes only when this placer's color differs from the collectible's main color.
            return Color != c.GetComponent<ICollectible>().MaterialsMainColor;
        }

        public virtual bool SetCollisionWhileGoingBack(Collider collider, int playerCollectibleCount, bool shouldIgnore)
        {
            // Targets the box collider on the first child of the parent holder's collectible
            // transform. Collision with the reference collider is ignored only when shouldIgnore
            // is true.
            var col = GetComponentInParent<PlayerCollectibleHolder>()?.CollectibleTransform.GetChild(0).GetComponent<BoxCollider>();
            
            if (shouldIgnore)
                SetCollisionIgnore(collisionIgnoreRef.GetComponent<BoxCollider>(), col, true);

            return shouldIgnore;
        }
        
        protected void SetCollisionIgnore(Collider a, Collider b, bool shouldIgnore)
        {
            Physics.IgnoreCollision(a, b, shouldIgnore);
        }

        public Environment.ICollectiblePositionHolder _area { get; set; }

        public void Init(Color color, bool isBonus)
        {
            ChangeColor(color);
        }

        /// <summary>
        /// Returns 1 only on an exact color match, and 0 otherwise.
        /// </summary>
        public float Availability(Color color) => Color == color ? 1f : 0f;
    }
}
