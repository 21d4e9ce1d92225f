/*
 * Shared base for level ends. It holds the collectible handler for subclasses, a static ended flag
 * common to every level end, and the last end-stage area index computed in Awake.
 */
using System.Collections;
using VELMELIX.Entity.Collectibles.Collectors;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public abstract class LevelEndBehaviourBase : MonoBehaviour
    {
        protected ICharacterCollectibleHandler CharacterCollectibleHandler;
        private Camera _camera;

        protected static bool _levelEnded;

        public static int lastIndex { get; protected set; }

        private void Start()
        {
            // Start runs after Awake, so each level end that starts clears the shared flag again.
            _levelEnded = false;
        }

        protected virtual void Awake()
        {
            _camera = Camera.main;
            // This follows a fixed child path from the character holder to the EndStageHolder;
            // with 5 children the last index is 4.
            lastIndex =
                GetComponentInParent<LevelMotionEngine>().characterHolder.GetChild(0).GetChild(0).GetChild(0).GetChild(1)
                    .GetChild(1).GetComponentInChildren<EndStageHolder>().transform.childCount - 1;
        }

        protected virtual IEnumerator TriggerEnd(float waitTime = 0)
        {
            yield return new WaitForSeconds(waitTime);
        }

        protected virtual void End()
        {
            _levelEnded = true;
        }
    }
}
