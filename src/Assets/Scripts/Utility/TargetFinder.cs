/*
 * Picks the next AI target for a character by overlap-testing a tall box around its parent,
 * filtering hits on the Collectible or Ground layer, and handing the chosen target's position to
 * the path requester. The status decides the layer: Collecting looks for collectibles of this
 * finder's color and raises the passable stage toward 0.8, while Releasing looks for ground
 * targets and lowers it. A new search runs on each stage change, on each finished path once the
 * game is playable, and on every frame in which the action controller has no target. Contact with
 * a target provider sets a target directly.
 */
using System.Collections.Generic;
using System.Linq;
using VELMELIX.Controllers.Playables;
using VELMELIX.Core;
using VELMELIX.Entity;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.Passables;
using UnityEngine;

namespace VELMELIX.Utility
{
    public class TargetFinder : MonoBehaviour, IColorReceiver
    {
        private ICharacterPassableHandler _characterPassableHandler;
        private IAStarPathRequester _targetChangeable; // it is for entities that finds their route with path algorithm
        private ICharacterCollectibleHandler _characterCollectibleHandler;

        private AnimationController animationController;


        /// <summary>
        /// Half sizes of the search box, so it is 10 by 10 units across and 2000 tall, and height
        /// barely limits it.
        /// </summary>
        private static Vector3 _halfExtends = new Vector3(5f, 1000f, 5f);
        public IColorSelector _colorSelector { get; private set; }
        
        public Material mat { get; private set; }
        public Color color { get; private set; }
        /// <summary>
        /// Stage ratio boundary: collecting raises the ratio to at most this value, and releasing
        /// lowers it while it is above this value.
        /// </summary>
        private const float ReleaseTreshold = 0.8f;
        
        /// <summary>
        /// Read only by FindTarget and set when the game turns playable.
        /// </summary>
        private bool _active;

        /// <summary>
        /// Chooses which layer UpdateTarget searches, and changes only through SetTarget.
        /// </summary>
        private Status _status;
        
        public IAITarget _target { get; private set; }
        private int currentTargetIndex = 0;
        private const int MAXPlaceCountOnOneTime = 6;
        
        private string collectibleLayer = "Collectible";
        private string groundLayer = "Ground";

        /// <summary>
        /// Until GameManager.Playable fires, finished paths do not start a new search.
        /// </summary>
        private bool gameStarted = false;


        
        /// <summary>
        /// Inspector-visible copy of the current target when it is a concrete AITarget.
        /// </summary>
        [SerializeField] private AITarget debug;

        private void Awake()
        {
            _characterPassableHandler = GetComponent<ICharacterPassableHandler>();
            
            // Registers the color selector with SetTargetStatus. The lines below make this
            // component the collector parent's color receiver, so ColorSelectorOnOnColorSet fills
            // color, and until then collectible filtering compares against color's default.
            if (TryGetComponent(out IColorSelector colorSelector))
            {
                _colorSelector = colorSelector;
                SetTargetStatus.Instance.CreateNewSubscriber(_colorSelector);
            }

            if (TryGetComponent(out _characterCollectibleHandler))
                _characterCollectibleHandler.CollectorParent.ColorReceiver = this;

            if (TryGetComponent(out _targetChangeable))
                _targetChangeable.PathDone += OnPathDone;

        }

        private void OnEnable()
        {
            GameManager.Playable += GameManagerOnPlayable;
            animationController = AnimationController.Instance;
            if(_characterPassableHandler != null)
                _characterPassableHandler.StageChange += OnStageChange;
        }

        private void OnDisable()
        {
            GameManager.Playable -= GameManagerOnPlayable;
            if(_characterPassableHandler != null)
                _characterPassableHandler.StageChange -= OnStageChange;
        }

        private void GameManagerOnPlayable()
        {
            gameStarted = true;
            _active = true;
        }

        /// <summary>
        /// Contact with a target provider replaces any search result and switches the status back
        /// to Collecting.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (other.TryGetComponent(out ITargetProvider provider))
            {
                IAITarget target = provider.Target;
                SetTarget(target, Status.Collecting);
            }
        }
        
        private void OnStageChange(ICharacterPassableHandler characterPassableHandler)
        {

            UpdateTarget(_characterPassableHandler.TargetTransform.position);
        }
        
        
        /// <summary>
        /// Re-runs the box search for the current status and, on a hit, requests a path to the
        /// target and posts its Wwise sound event. A null result resets the status to Collecting,
        /// so a Releasing search that returns null makes the next search look for collectibles.
        /// </summary>
        private void UpdateTarget(Vector3 position)
        {
            switch (_status)
            {
                case Status.Collecting:
                    _target = GetTargetTransform(collectibleLayer);
                    break;

                case Status.Releasing:
                    _target = GetTargetTransform(groundLayer);
                    break;
            }
            

            if (!(_target is null))
            {
                // _targetChangeable is called here and in SetTarget without a null check, so the
                // object needs an IAStarPathRequester.
                if(_target.Transform != null)
                    _targetChangeable.OnTargetChange(_target.Transform.position);
                
                if(_target.EventSound)
                    AkSoundEngine.PostEvent(_target.EventSound.Id, gameObject);
            }
            else SetTarget(null, Status.Collecting);
        }
        
        
        private void OnPathDone()
        {
            if(gameStarted)
                UpdateTarget(transform.position);
        }
        
        [ContextMenu("Reset Target Properties")]
        private void ResetProps()
        {
            animationController.ChangeAnimationState("Idle", AnimationController.IDLE_KEY, false, 1f);
            
            UpdateTarget(transform.position);
        }


        /// <summary>
        /// Runs on every frame in which the shared action controller exists and has no target, and
        /// replays Idle and searches again each time.
        /// </summary>
        private void Update()
        {
            if(animationController.actionController !=null && animationController.actionController.target ==null)
                ResetProps();
        }
        

        
        private void FindTarget(string layerName)
        {
            if (!_active) return;
            
            var target = GetTargetTransform(layerName);

            if (target is null) return;

            var position = target.Transform.position;
        }

        private IAITarget GetTargetTransform(string layerName)
        {
            
            
            // The box is centred on the parent while distances are measured from this transform,
            // so the object needs a parent.
            var parent = transform.parent;
            var position = parent.position;
            Collider[] colliders = Physics.OverlapBox(position, _halfExtends);

            
            
            List<Collider> hits = new List<Collider>();

            var layer = LayerMask.NameToLayer(layerName);

            // Sorted farthest first, so the loop below starts at the nearest hit. For example,
            // hits at 2, 7 and 4 units sort to 7, 4, 2, and index starts at the 2-unit hit.
            hits = colliders.Where(h => h.gameObject.layer == layer).OrderByDescending(h => Vector3.Distance(transform.position, h.transform.position)).ToList();
            
            // Each pass either drops the current candidate and moves one step farther out or
            // returns, so the nearest candidate that passes the filters wins.
            int index = hits.Count-1;
            while (index >= 0)
            {
                var h = hits[index];
                AITarget report = h.GetComponent<AITarget>();
                if (report == null || report.to)
                {
                    hits.Remove(h);
                    index--;
                    continue;
                }

                float ratio = _characterPassableHandler.GetRatio();
                if(layerName == collectibleLayer)
                {
                    if (report.IsRunning)
                    {
                        hits.Remove(h);
                        index--;
                        continue;
                    }
                    var c = h.GetComponent<ICollectible>();
                    if( c.CollectibleParent != null)
                        if (color != c.CollectibleParent.CollectibleColor.Color)
                        {
                            hits.Remove(h);
                            index--;
                            continue;
                        }
                    // Raises the stage by 0.2 but not past 0.8: a ratio of 0.5 becomes 0.7 and 0.7
                    // becomes 0.8, while 0.8 or more is left alone.
                    if (ratio < ReleaseTreshold)
                        _characterPassableHandler.SetStageWithoutLerp(Mathf.Clamp(ratio + .2f, 0f, ReleaseTreshold));
                    
                    
                    
                    // Counts this finder as running to the collectible before returning it.
                    report.LocalIncreaseRun();
                }
                else
                {
                    var current = report.LocalRunningToTargetCount;
                    // With no runners counted and the stage above 0.01, the stage shrinks by 1.5
                    // per second of frame time and no target is returned.
                    if (current <= 0 && ratio > 0.01f )
                    {
                        _characterPassableHandler.SetStageWithoutLerp(ratio-Time.deltaTime * 1.5f);
                        return null;
                    }
                    report.LocalDecreaseRun();
                    
                    // Above 0.8 the stage drops by 0.1 but not below 0.8, so 0.95 becomes 0.85 and
                    // 0.85 becomes 0.8.
                    if (ratio > ReleaseTreshold)
                        _characterPassableHandler.SetStageWithoutLerp(Mathf.Clamp(ratio - .1f,ReleaseTreshold,1f));
                    // A ground target is returned only when its count was zero or below and the
                    // stage was at most 0.01.
                    if (current > 0)
                    {
                        return null;
                    }
                    
                }
                
                return report;
            }

            
            // Reached only after every candidate has been removed, so the list passed on is empty.
            return GetInteractable(hits);
        }
        
        
        
        
        
        
        
        /// <summary>
        /// Returns the AITarget of the collider closest to this transform, or null for a null or
        /// empty list. The strict less-than keeps the earlier of two equally distant hits.
        /// </summary>
        private IAITarget GetInteractable(IReadOnlyList<Collider> hits)
        {
            if (hits == null)
                return null;

            if (hits.Count == 0)
                return null;
            
            var r = hits[0];

            if (hits.Count > 1)
            {
                var closest = Vector3.Distance(transform.position, hits[0].transform.position);

                for (var index = 1; index < hits.Count; index++)
                {
                    var hit = hits[index];
                    var distance = Vector3.Distance(transform.position, hit.transform.position);

                    if (!(distance < closest)) continue;

                    closest = distance;
                    r = hit;
                }
            }

            currentTargetIndex++;
            if (currentTargetIndex >= MAXPlaceCountOnOneTime)
                currentTargetIndex = 0;
            
            return r == null ? null : r.GetComponent<AITarget>();
        }

        
        

        
        
        public void ColorSelectorOnOnColorSet(AtlasHolderSO so)
        {
            mat = so.Mat;
            color = so.Color;
        }
        
        
        
        public enum Status {Collecting, Releasing}

        /// <summary>
        /// Sets target and status together. A null target only clears them, with no path request,
        /// and a target without a transform stays assigned but logs a warning instead of requesting
        /// a path.
        /// </summary>
        public void SetTarget(IAITarget target, Status status)
        {
            debug = target as AITarget;
            _target = target;
            _status = status;
            
            if(target == null) return;

            if (target.Transform != null)
                _targetChangeable.OnTargetChange(target.Transform.position);
            else
            {
                Debug.LogWarning("Target has no transform: "+target);
            }
        }

        /// <summary>
        /// Serialized finder kind, exposed read-only through Type.
        /// </summary>
        [SerializeField] private FinderType type;

        public FinderType Type => type;
    }
}
