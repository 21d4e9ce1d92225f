/*
 * Lets a character cross passables on trigger contact and counts the stages it has cleared.
 * OnEnable finds the color selector and subscribes to it, so the character's color, material and
 * atlas are set before any pass check. A trigger enter asks the passable whether this character
 * may cross, records it and runs ChangeStage. ChangeStage tags the passable with the color and
 * raises the instance StageChange and static OnCharacterStageChange events. Subclasses increment
 * stageIndex in their ChangeStage overrides before calling the base.
 */
using System;
using System.Collections.Generic;
using VELMELIX.Actions.Movement;
using VELMELIX.Constants;
using VELMELIX.DataHolders;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Environment;
using UnityEngine;
using UnityEngine.Serialization;

namespace VELMELIX.Entity.Passables
{
    public abstract class CharacterPassableHandler : MonoBehaviour, IColorReceiver, ICharacterPassableHandler
    {
        public static event Action<AtlasHolderSO, ICollectiblePositionHolder, bool, List<ICollectible>, int> OnCharacterStageChange;
        /// <summary>
        /// Holds the passables already crossed. A passable in this list is reported as already
        /// interacted, so CheckCanPass refuses it and it counts only once.
        /// </summary>
        private List<IPassable> passedOnes = new List<IPassable>();
        private Collider _collider;
        public IColorSelector _colorSelector { get; private set; }
        public Material mat { get; private set; }
        public Color color { get; private set; }
        public AtlasHolderSO atlas { get; private set; }
        private ICharacterCollectibleHandler _holder;
        
        public int StageIndex => stageIndex;
        protected int stageIndex;

		protected virtual void Awake()
		{
        }

        private void OnEnable()
        {
            _collider = GetComponent<Collider>();
            _holder = GetComponent<ICharacterCollectibleHandler>();
            IColorSelector[] cs = GetComponentsInChildren<IColorSelector>();
            // Only the first selector found in the children is used. With none, the color keeps
            // its default and no color event is wired.
            _colorSelector = cs.Length > 0 ? cs[0] : null;
            if (_colorSelector != null)
            {
                _colorSelector.OnColorSet += ColorSelectorOnOnColorSet;

                // With no atlas chosen yet, the selector is asked for a random one. Otherwise the
                // existing atlas is applied at once, so color, mat and atlas are set on enable.
                if (_colorSelector.so == null)
                    _colorSelector.RandomColorForward();
                else
                    ColorSelectorOnOnColorSet(_colorSelector.so);
            }
        }

        private void OnDisable()
        {
            if (_colorSelector != null) _colorSelector.OnColorSet -= ColorSelectorOnOnColorSet;

            _holder = null;
            _collider = null;
        }

        private void OnTriggerEnter(Collider other) => PassableInteract(other);

        private void OnTriggerExit(Collider other)
        {
            // Only colliders that carry an IPassable are handled; the trigger interface is then
            // looked up on that collider or its parents.
            if (other.TryGetComponent<IPassable>(out IPassable passable))
            {
                IPassableTrigger passableTrigger = other.GetComponentInParent<IPassableTrigger>();
                OnExitPassable(passableTrigger);
            }
        }

        protected virtual void OnExitPassable(IPassableTrigger passableTrigger)
        {
            if (passableTrigger.PassableInformation.CharacterColor == color)
                passableTrigger.PassableInformation.MeshGameObject.SetActive(false);
        }

        private void PassableInteract(Component other)
        {
            if (other.TryGetComponent(out IPassable passable))
            {
                // The membership test lets CheckCanPass reject repeat crossings. A rejected
                // passable whose active flag is false instead reapplies the atlas material with
                // the flag set to true.
                if (passable.CheckCanPass(transform.forward, _collider, color, passedOnes.Contains(passable)))
                {
                    passedOnes.Add(passable);
                    ChangeStage(passable);
                }
                else if (passable.PassableInformation.IsActive.Value == false)
                    atlas.SetMat(_holder.SkinnedMesh, true);
            }
        }

        protected virtual void ChangeStage(IPassable passable)
        {
            var passed = (PassableBase)passable;
            passable.PassableInformation.CharacterColor = color;
            passed.Pass(color);
            StageChange?.Invoke(this);
            // passed._area is the collectible area the passable found in its Start. It is sent
            // with the character's collectibles and the stage index the subclass has already
            // incremented.
            OnCharacterStageChange?.Invoke(atlas, passed._area, true, _holder.Collectibles, stageIndex);
        }

        public void ColorSelectorOnOnColorSet(AtlasHolderSO so)
        {
            color = so.Color;
            mat = so.Mat;
            atlas = so;
            atlas.SetMat(_holder.SkinnedMesh, false);
            // Sends a null area, unlike ChangeStage, so listeners get the new atlas without a
            // crossed passable.
            OnCharacterStageChange?.Invoke(atlas, null, true, _holder.Collectibles, StageIndex);
        }

        public event Action<ICharacterPassableHandler> StageChange;

        [SerializeField] private Transform targetTransform;
        [SerializeField] private Controllers.Playables.StageData[] stages;
        private float _ratio;
        private int _ballCount;

        public Transform TargetTransform => targetTransform;
        public IEnumerable<Controllers.Playables.StageData> Stages => stages;
        public Controllers.Playables.StageData CurrentStageData => stages[stageIndex];
        public bool IsOnAir { get; protected set; }

        public float GetRatio() => _ratio;

        /// <summary>
        /// Only stores the ratio; nothing here interpolates it.
        /// </summary>
        public void SetStageWithoutLerp(float ratio)
        {
            _ratio = ratio;
        }

        public int GetBallCount() => _ballCount;

        public void AllowTakenBallCount(int count)
        {
            _ballCount = count;
        }
    }
}
