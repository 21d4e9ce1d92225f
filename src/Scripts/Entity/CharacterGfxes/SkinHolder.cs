/*
 * Hands this skin's Animator to the parent AnimationController whenever the skin of holderType
 * changes. A holder on an inactive object ignores the change, so only the holder that is shown
 * takes over animation.
 */
using VELMELIX.Controllers.Playables;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Managers;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Entity.CharacterGfxes
{
    public class SkinHolder : MonoBehaviour
    {
        [SerializeField] private SkinType holderType;
        private AnimationController _controller;
        private ICollectibleHolder _holder;
        private ICharacterCollectibleHandler _characterCollectibleHandler;
        private Animator _animator;

        private void Awake()
        {
            _controller = GetComponentInParent<AnimationController>();
            _animator = GetComponentInChildren<Animator>();
            // Both lookups and the subscription happen in Awake. A holder that is never activated
            // never subscribes.
            UI.MaterialCollectionSkinController.Instance.GetSkinObject(holderType).OnSkinChange += SkinObjectOnOnSkinChange;
        }

        private void OnDestroy()
        {
            UI.MaterialCollectionSkinController.Instance.GetSkinObject(holderType).OnSkinChange -= SkinObjectOnOnSkinChange;
        }

        private void SkinObjectOnOnSkinChange(int arg1, SkinType arg2)
        {
            if (gameObject.activeInHierarchy)
            {
                _controller.SetAnimator(_animator);
            }
        }
    }
}
