/*
 * Decides, stage by stage, whether a character is eliminated. It subscribes to
 * PassableChecker.OnStageDone only if Awake found an ICharacterPassableHandler in a parent.
 * Animate checks the object's tag against "Dead" plus the stage index (index 2 matches "Dead2").
 * On a match the subclass's Act runs; otherwise the parent gravity holder's InAction flag is
 * cleared.
 */
using GameCore;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Passables;
using VELMELIX.Entity.Gravitational;
using UnityEngine;

namespace VELMELIX.Entity.Destroyers
{
    public abstract class CharacterDestroyerBase : MonoBehaviour
    {
        private ICharacterPassableHandler _handler;

        private void Awake()
        {
            _handler = GetComponentInParent<ICharacterPassableHandler>();
        }
        
        private void OnEnable()
        {
            if (_handler != null) PassableChecker.OnStageDone += PassableCheckerOnOnStageDone;
            
        }
        private void OnDisable()
        {
            if (_handler != null) PassableChecker.OnStageDone -= PassableCheckerOnOnStageDone;
        }

        private void PassableCheckerOnOnStageDone(int index)
        {
            Animate(index);
        }

        public void Animate(int index)
        {
            if (gameObject.CompareTag($"Dead{index}"))
            {
                Act();
                return;
            }
            GetComponentInParent<IGravityHolder>().InAction = false;
        }

        protected abstract void Act();
    }
}
