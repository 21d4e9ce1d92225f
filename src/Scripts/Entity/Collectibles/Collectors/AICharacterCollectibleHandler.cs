/*
 * Drives how an AI character deals with placers and score texts it touches, and keeps a static
 * registry of the active AI handlers that MainCollectibleSpawner reads to spawn bonus items.
 * PlacerInteract first tries to hand the character's last collectible to the nearest suitable
 * placer ahead of it. If that fails, it tries to score a ScoreTextBehaviour. Stairs is rebuilt
 * from the scene on every read, so each access reflects the placers as they are at that moment.
 */
using System.Linq;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Environment;
using VELMELIX.Entity.Inputs;
using VELMELIX.Managers;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Collectors
{
    public class AICharacterCollectibleHandler : CharacterCollectibleHandler
     {
         public static event System.Action<AICharacterCollectibleHandler> OnLastPlaced;

         protected override bool PlacerInteract(Component other)
         {
             var placer = other.GetComponent<CollectiblePlacer>();
             // The placer must be the one on top of Stairs, that is, the nearest qualifying placer
             // ahead, and the character must not be carried.
             if (placer != null && Stairs.Peek() == placer && MovementType != CharacterMovementType.BeingCarried)
             {
                 if (placer.Activate(MaterialsMainColor, Collectibles[^1].Collider, transform.position,
                     transform.childCount))
                 {                    
                     // After a successful placement, no remaining placer ahead stays marked as the
                     // last one before the gate.
                     foreach (var p in Stairs)
                         p.IsLastOneBeforeGate = false;
                     MovementType = CharacterMovementType.GettingIn;
                     placer.IsLastOneBeforeGate = false;
                     placer.SetCollisionWhileGoingBack(null, transform.childCount, false);
                     return true;
                 }
             }
             
             // Reached when no placement happened. Only a ScoreTextBehaviour is scored; anything
             // else returns false.
             var s = other as ScoreTextBehaviour;
             if(s == null)
                 return false;
             
             var score = s.ScoreSelf(ActiveMaterials.DefaultMaterial.color);
             HandleCollectibleScoring(score, s.transform.position, s);
             UIScoreText.Instance.CreateScoreParticle(s.transform.position,
                 score, MaterialsMainColor);
             return true;
         }

         public static System.Collections.Generic.List<AICharacterCollectibleHandler> Instances { get; } = new System.Collections.Generic.List<AICharacterCollectibleHandler>();

         [SerializeField] private CharacterMaterials activeMaterials;
         [SerializeField] private System.Collections.Generic.List<BonusItem> bonuses = new System.Collections.Generic.List<BonusItem>();

         /// <summary>
         /// Keeps placers of another color that lie in front of the character, and only while it
         /// holds something. They are ordered from farthest to nearest, and the stack pushes them
         /// in that order, so Peek returns the nearest. DefaultIfEmpty makes an empty result a
         /// stack holding one null, so Peek gives null instead of throwing.
         /// </summary>
         protected System.Collections.Generic.Stack<CollectiblePlacer> Stairs => new System.Collections.Generic.Stack<CollectiblePlacer>(FindObjectsOfType<CollectiblePlacer>()
             .Where(p => p.Color != color && CollectedCount > 0 && Vector3.Dot(p.GetComponent<Collider>().bounds.ClosestPoint(transform.position) - transform.position, transform.forward) > 0f)
             .OrderByDescending(p => Vector3.Distance(p.transform.position, transform.position)).DefaultIfEmpty());

         public System.Collections.Generic.List<BonusItem> Bonuses => bonuses;
         public (int, bool) Sost { get; private set; }
         protected CharacterMaterials ActiveMaterials => activeMaterials;
         protected Color MaterialsMainColor => color;
         protected CharacterMovementType MovementType { get; set; }

         protected override void OnEnable()
         {
             base.OnEnable();
             // Registered while enabled, so MainCollectibleSpawner only iterates over active AI
             // characters.
             Instances.Add(this);
         }

         protected override void OnDisable()
         {
             base.OnDisable();
             Instances.Remove(this);
         }

         protected void HandleCollectibleScoring(int score, Vector3 position, ScoreTextBehaviour scoreText)
         {
         }
     }
}
