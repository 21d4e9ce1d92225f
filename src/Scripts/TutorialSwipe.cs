/*
 * Shows a swipe hint once the game becomes playable and destroys it shortly after the player first
 * moves.
 */
using VELMELIX.Core;
using UnityEngine;

namespace VELMELIX.Entity
{
    public class TutorialSwipe : MonoBehaviour
    {
        private Animator anim;
        /// <summary>
        /// Records whether OnAnimEnd was added to OnMovementStart, so OnDestroy removes it only
        /// after GameManagerOnPlayable has run.
        /// </summary>
        private bool subscribed;

        private void Awake()
        {
            anim = GetComponent<Animator>();
            GameManager.Playable += GameManagerOnPlayable;
        }

        private void OnDestroy()
        {
            if(subscribed) PlayerMovementController.Instance.OnMovementStart -= OnAnimEnd;
            GameManager.Playable -= GameManagerOnPlayable;
        }

        private void GameManagerOnPlayable()
        {
            anim.Play("Swipe");
            PlayerMovementController.Instance.OnMovementStart += OnAnimEnd;
            subscribed = true;
        }

        /// <summary>
        /// Waits 0.1 seconds through the main-thread dispatcher before destroying, and unsubscribes
        /// at once so later movement starts do not queue more destroys.
        /// </summary>
        public void OnAnimEnd()
        {
            UnityMainThreadDispatcher.Instance().DoTaskDelayed(0.1f, () => Destroy(gameObject));
            PlayerMovementController.Instance.OnMovementStart -= OnAnimEnd;

        }
    }
    
}
