/*
 * Forwards calls to the ActionController and Interactable that Awake fetches from the same
 * GameObject.
 */
using VELMELIX.Controllers.Playables;
using VELMELIX.Interactions;
using UnityEngine;

namespace VELMELIX.Animations
{
    public class CharacterAnimationEvents : MonoBehaviour
    {
        private ActionController _actionController;
        private Interactable _interactable;

        private void Awake()
        {
            _actionController = GetComponent<ActionController>();
            _interactable = GetComponent<Interactable>();
        }

        [SerializeField]
        private void CancelAllActions()
        {
            // Cancels every action first, then calls Last on the controller.
            _actionController.CancellAllActions();
            _actionController.Last();
        }
        
        [SerializeField]
        private void StartToRun()
        {
            _interactable.StartInteraction();
        }

        private void Fix()
        {
            // Fetches the Interactable again only when the cached reference is null.
            if (_interactable is not null) return;

            _interactable = GetComponent<Interactable>();
        }
    }
}
