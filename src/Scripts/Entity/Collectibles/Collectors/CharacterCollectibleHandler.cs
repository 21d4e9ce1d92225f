/*
 * Keeps the stack of collectibles a character carries and moves items on and off it through
 * trigger contacts and hits. Contacts are routed by tag: matching collectibles are picked up after
 * a two-step touch, placers take the top item and a chasm takes the bottom one. Each add or remove
 * updates both the list and the OnDestroyed subscription. Pickups and placements also raise the
 * collected event, which keeps extraCollectibleCount in step. SetHolder must run before any
 * pickup, because the spawner, layer, trigger and force state all come from the holder.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using VELMELIX.Entity.Collectibles.Managers;
using VELMELIX.Entity.Passables;
using VELMELIX.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.Collectibles.Collectors
{
    public abstract class CharacterCollectibleHandler : MonoBehaviour, ICharacterCollectibleHandler, IColorReceiver, ICharacterCollectibleHandlerEndGame, ICharacter
    {
        /// <summary>
        /// Ordered stack: index 0 is the bottom, and the last entry is the top, which placers take
        /// first.
        /// </summary>
        public List<ICollectible> _characterCollectibles { get; private set; } = new List<ICollectible>();
        /// <summary>
        /// Assigned only through SetHolder. Pickups read its Layer, Trigger, CurrentForceNum and
        /// IsBull, so it must be set before the first contact.
        /// </summary>
        protected ICollectibleHolder _collectibleHolder;


        private PlayerModelColorSetter _playerModelColorSetter;
        protected ICollectibleSpawner _spawner;
        public IColorSelector _colorSelector { get; private set; }
        public ICharacterPassableHandler passableHandler;
        public Material mat { get; private set; }
        /// <summary>
        /// Set by ColorSelectorOnOnColorSet. Pickups compare against this value, not against the
        /// holder-derived Color property.
        /// </summary>
        public Color color { get; private set; }
        public AtlasHolderSO atlas;

        /// <summary>
        /// Reads through passableHandler, which must be assigned before this is used.
        /// </summary>
        public int ballCount => passableHandler.GetBallCount();

        /// <summary>
        /// One flag shared by all collectibles. The first qualifying contact sets it, and the next
        /// one collects and clears it, so the item collected may differ from the one that set the
        /// flag.
        /// </summary>
        public bool IsTouchedLast { get; set; } = false;

        public Color Color => _collectibleHolder.Color;

        private Collider _collider;
        /// <summary>
        /// Set after OnDisable has drained the stack. While it is true, RemoveCollectible and
        /// CollectibleOnDestroyed do nothing.
        /// </summary>
        private bool _destroyed;


        protected virtual void Awake()
        {
            _collider = GetComponent<Collider>();
            _playerModelColorSetter = new PlayerModelColorSetter(this);
            // Each CollectCollectible call reaches extraCollectibleCount through this
            // subscription.
            collected += HandleCollect;
        }

        public void SetHolder(ICollectibleHolder h)
        {
            _collectibleHolder = h;
            _spawner = _collectibleHolder.Spawner;
        }


        public void ColorSelectorOnOnColorSet(AtlasHolderSO so)
        {
            mat = so.Mat;
            color = so.Color;
            // DOTween.KillAll(true) completes and kills every running tween, not only this
            // character's, so stacking tweens jump to their end positions.
            DOTween.KillAll(true);
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag(TagUtility.CollectibleTag))
            {
                // Objects that carry a PoolCarrier, or that have no ICollectible, are skipped even
                // when tagged as collectibles.
                if (other.TryGetComponent(typeof(PoolCarrier), out var carrier))
                {
                    Debug.Log("this could be an error");
                    return;
                }

                if (!other.TryGetComponent(typeof(ICollectible), out var col))
                {
                    Debug.Log("Its not a collectible");
                    return;
                }

                CollectibleInteract(other);
            }
            else if (other.CompareTag(TagUtility.PlacerTag))
            {
                PlacerInteract(other);
            }
            else if (other.CompareTag(TagUtility.ChasmForPoolableCarrierTag))
            {
                // A chasm removes the bottom item at index 0, not the top, and hands it back
                // through OnRemoved.
                if (_characterCollectibles.Count == 0) return;
                var first = _characterCollectibles[0];
                RemoveCollectible(first);
                first.OnRemoved();
            }
        }

        /// <summary>
        /// Runs the collectible branch again on every physics step of the overlap, which lets the
        /// two-step IsTouchedLast touch finish without a second entry.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            if (other.CompareTag(TagUtility.CollectibleTag))
            {
                if (other.TryGetComponent(typeof(PoolCarrier), out var carrier))
                {
                    Debug.Log("this could be an error");
                    return;
                }

                if (!other.TryGetComponent(typeof(ICollectible), out var col))
                {
                    Debug.Log("Its not a collectible");
                    return;
                }

                CollectibleInteract(other);
            }
        }

        /// <summary>
        /// Returns true only when the placer accepts the top item. That item is then dropped and
        /// removed, and a -1 collected event lowers extraCollectibleCount.
        /// </summary>
        protected virtual bool PlacerInteract(Component other)
        {
            var placer = other.GetComponent<Placers.CollectiblePlacer>();
            if (placer == null || _characterCollectibles.Count == 0) return false;
            var last = _characterCollectibles[^1];
            // Activate gets the pickup color, the top item's collider, this position and the
            // current child count. A false result leaves the stack untouched.
            if (!placer.Activate(color, last.Collider, transform.position, transform.childCount)) return false;
            ReleaseCollectibleToPlacer(last);
            RemoveCollectible(last);
            CollectCollectible(-1);
            return true;
        }

        protected virtual void ReleaseCollectibleToPlacer(ICollectible currentCollectible)
        {
            currentCollectible.Drop();
        }

        /// <summary>
        /// Returns true only when a new item was added to the stack.
        /// </summary>
        private bool CollectibleInteract(Component other)
        {
            // Contact with layer 15 while CurrentForceNum is not 2 sheds ColorBall items from the
            // top instead of collecting. Normally up to 7 go, but with IsBull the limit is 7 - 7 =
            // 0, so the first ColorBall met ends the loop. Other item types along the way are
            // kept.
            if ((other.gameObject.layer == 15) & _collectibleHolder.CurrentForceNum != 2)
            {
                int keptCount = _collectibleHolder.IsBull ? 7 : 0;
                int releasedCount = 0;
                // Walks backward so that removing the current entry does not shift indices that
                // are still to be visited.
                for (int i = _characterCollectibles.Count - 1; i >= 0; i--)
                {
                    ICollectible collectible = _characterCollectibles[i];
                    if (collectible.CollectibleType == CollectibleType.ColorBall && releasedCount < 7 - keptCount)
                    {
                        ReleaseCollectibleToPlacer(collectible);
                        RemoveCollectible(collectible);
                        releasedCount++;
                    }
                    else if (collectible.CollectibleType == CollectibleType.ColorBall && releasedCount >= 7 - keptCount)
                    {
                        break;
                    }
                }

                return false;
            }

            // Pickup is refused while the holder's Trigger is set, or when the item's main color
            // differs from color.
            if (_collectibleHolder.Trigger || other.GetComponent<ICollectible>().MaterialsMainColor != color) return false;

            ICollectible collectibleComponent;
            (collectibleComponent = other.GetComponent<ICollectible>()).layer = _collectibleHolder.Layer;


            if (!IsTouchedLast)
            {
                IsTouchedLast = true;
                return false;
            }

            // Contains keeps a carried item from being added twice, and the touch flag stays set
            // in that case.
            if (!_characterCollectibles.Contains(collectibleComponent))
            {
                CollectibleInteractBehaviour(collectibleComponent);


                IsTouchedLast = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Silently does nothing if AllowThisCollectible is false. The item is added before
        /// GrabCollectible so the count includes it: the third item sits at local height 0.2 * 3 =
        /// 0.6.
        /// </summary>
        protected void CollectibleInteractBehaviour(ICollectible collectible)
        {
            if (!collectible.AllowThisCollectible) return;

            collectible.IsCollected = true;
            collectible.OnDestroyed += CollectibleOnDestroyed;

            _characterCollectibles.Add(collectible);
            // Raises collected with +1, so HandleCollect adds one to extraCollectibleCount.
            CollectCollectible(1);
            GrabCollectible(collectible, false);
        }

        /// <summary>
        /// notr is true for items spawned by AddHackyCollectible and false for normal pickups. This
        /// base version only parents and stacks the item.
        /// </summary>
        protected virtual void GrabCollectible(ICollectible collectible, bool notr)
        {
            collectible.transform.parent = transform;
            collectible.transform.localPosition = new Vector3(0, 0.2f * _characterCollectibles.Count, 0);
        }

        /// <summary>
        /// Explodes items from the top down until the first ColorBall, which is exploded too, and
        /// then stops. For [A, Ball, B], where A and B are not ColorBalls, B and the Ball go and A
        /// stays.
        /// </summary>
        public void GetHitByAnother(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            for (var i = _characterCollectibles.Count - 1; i >= 0; i--)
            {
                var collectible = _characterCollectibles[i];
                if (collectible.CollectibleType == CollectibleType.ColorBall)
                {
                    collectible.Explode(explosionForce, explosionPosition, explosionRadius, true);
                    RemoveCollectible(collectible);
                    break;
                }

                collectible.Explode(explosionForce, explosionPosition, explosionRadius, true);
                RemoveCollectible(collectible);
            }
        }

        /// <summary>
        /// Same top-down walk as GetHitByAnother, ending after the first ColorBall.
        /// </summary>
        public void JustExplodeCollectibles(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            for (var i = _characterCollectibles.Count - 1; i >= 0; i--)
            {
                ICollectible collectible = _characterCollectibles[i];
                if (collectible.CollectibleType == CollectibleType.ColorBall)
                {
                    collectible.Explode(explosionForce, explosionPosition, explosionRadius, true);
                    RemoveCollectible(collectible);
                    break;
                }
                else
                {
                    collectible.Explode(explosionForce, explosionPosition, explosionRadius, true);
                    RemoveCollectible(collectible);
                }
            }
        }

        public void GetHitByAnotherRandomDir(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            if (_characterCollectibles.Count == 0) return;
            // Any carried index from 0 to Count - 1 can be hit, not only the top.
            int value = Random.Range(0, _characterCollectibles.Count);
            var collectible = _characterCollectibles[value];
            collectible.Explode(explosionForce, explosionPosition, explosionRadius, true);
            RemoveCollectible(collectible);
        }

        protected virtual void OnEnable()
        {
            // Re-arms removals after OnDisable froze them.
            _destroyed = false;
        }

        protected virtual void OnDisable()
        {
            // Drains from the bottom. _destroyed is set only after the loop, because
            // RemoveCollectible returns early once it is true and the list would then never
            // shrink.
            while (_characterCollectibles.Count > 0)
            {
                ICollectible collectible = _characterCollectibles[0];
                collectible.OnDestroyed -= CollectibleOnDestroyed;
                RemoveCollectible(collectible);
                collectible.OnRemoved();
            }
            _destroyed = true;
        }

        /// <summary>
        /// Handles a carried item destroyed elsewhere. The hook runs only if the item was actually
        /// in the stack.
        /// </summary>
        private void CollectibleOnDestroyed(ICollectible obj)
        {
            if (_destroyed) return;
            if (_characterCollectibles.Remove(obj))
            {
                CollectibleOnDestroyedBehaviour();
            }
        }

        /// <summary>
        /// Also drops the OnDestroyed subscription, so destroying a released item later leaves this
        /// stack alone.
        /// </summary>
        private void RemoveCollectible(ICollectible collectible)
        {
            if (_destroyed) return;
            _characterCollectibles.Remove(collectible);
            collectible.OnDestroyed -= CollectibleOnDestroyed;
        }


        /// <summary>
        /// Puts spawned items straight onto the stack, with no touch checks and no collected event,
        /// so extraCollectibleCount does not change. SetHolder must have run first.
        /// </summary>
        public void AddHackyCollectible(int count)
        {
            for (var i = 0; i < count; i++)
            {
                var gameObject = _spawner.SpawnCollectible();
                gameObject.transform.parent = transform;
                // In the base class, GrabCollectible then overwrites this position with the stack
                // height.
                gameObject.transform.position = transform.position + new Vector3(0, 0.2f, 0);
                gameObject.transform.localRotation = Quaternion.identity;


                var comp = gameObject.GetComponent<ICollectible>();
                comp.IsCollected = true;
                comp.layer = _collectibleHolder.Layer;
                comp.OnDestroyed += CollectibleOnDestroyed;
                _characterCollectibles.Add(comp);

                GrabCollectible(comp, true);
            }
        }

        [SerializeField] private SkinnedMeshRenderer skinnedMesh;
        [SerializeField] private GameObject perfectScratch;

        public event Action<ICollectible, Vector3, float> collected;
        public List<ICollectible> stage = new List<ICollectible>();

        public List<ICollectible> Collectibles => _characterCollectibles;
        public int CollectedCount => _characterCollectibles.Count;
        public CollectorParent CollectorParent { get; } = new CollectorParent();
        public SkinnedMeshRenderer SkinnedMesh => skinnedMesh;
        public int extraCollectibleCount { get; private set; }

        public MonoBehaviour GetCharacterScriptRef() => this;

        /// <summary>
        /// Looked up among the children on first access and cached after that.
        /// </summary>
        public IColorSelector ColorSelector => _colorSelector ??= GetComponentInChildren<IColorSelector>();

        protected virtual void CollectibleOnDestroyedBehaviour()
        {
        }

        /// <summary>
        /// The amount is truncated to int, so pickups add 1 and placements subtract 1.
        /// </summary>
        public void HandleCollect(ICollectible collectible, Vector3 position, float amount)
        {
            extraCollectibleCount += (int)amount;
        }

        public void CollectCollectible(float amount)
        {
            collected?.Invoke(null, transform.position, amount);
        }

        public void CatchGrowth(int from, int to)
        {
        }

        public void DestroyCollectibleFixedTime(int count)
        {
        }

        public void InstantiatePerfectScratch()
        {
            // Spawned at the character's position with no parent, so it stays behind when the
            // character moves.
            Instantiate(perfectScratch, transform.position, Quaternion.identity);
        }
    }
}
