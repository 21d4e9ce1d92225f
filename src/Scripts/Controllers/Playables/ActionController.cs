/*
 * Starts actions by type through an IActionHandler found on the same object. When the game flow
 * reaches its start or end event, it cancels the current action on every ActionController in the
 * scene. The static active flag is shared by all instances: StartAction sets it, and
 * StopAllActions clears it before cancelling, so repeated stop calls do nothing until some action
 * starts again.
 */
using VELMELIX.Core;
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class ActionController : MonoBehaviour
    {
        private IActionHandler actionSchduler;
        private static bool active = false;

        public Transform target { get; set; }
        // Start is called before the first frame update
        private void Start()
        {
            // The handler is resolved in Start, so a StartAction call made before this object's
            // first frame has no handler to use.
            actionSchduler = GetComponent<IActionHandler>();
        }

        private void OnEnable()
        {
            EventDelegator.RegisterEvent(GameFlow.GameEnd, OnGameFlowChange);
            EventDelegator.RegisterEvent(GameFlow.Start, OnGameFlowChange);
        }

        private void OnDisable()
        {
            EventDelegator.UnRegisterEvent(GameFlow.GameEnd, OnGameFlowChange);
            EventDelegator.UnRegisterEvent(GameFlow.Start, OnGameFlowChange);
        }

        private void OnGameFlowChange()
            => StopAllActions();

        public void StartAction(ActionType type)
        {
            active = true;
            var action = actionSchduler.GetActionByType(type);
            actionSchduler.StartAction(action);
            if (action is Behaviour behaviour) behaviour.enabled = true;
        }

        public void CancellAllActions() { actionSchduler.CancelCurrentAction(); }

        public void Last()
        {
        }

        public void OnSpeedUpdate(bool boosted)
        {
            // Speed doubles on each boosted call, and a false call leaves it unchanged rather than
            // halving it back.
            if (boosted && TryGetComponent(out Actions.Movement.MovementBase movement))
                movement.Speed *= 2f;
        }

        public static void StopAllActions()
        {
            if (!active) return;
            active = false;
            foreach (var controller in FindObjectsOfType<ActionController>())
                controller.CancellAllActions();
        }
    }
}
