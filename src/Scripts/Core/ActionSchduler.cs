/*
 * Keeps one current action per GameObject and cancels the previous action whenever a different one
 * starts. Actions on the same object are collected once in Awake so they can be looked up by their
 * ActionType.
 */
using UnityEngine;

namespace VELMELIX.Core
{
    public class ActionSchduler : MonoBehaviour, IActionHandler
    {
        private IAction[] actions;
        public IAction CurrentAction { get; set; }

        private void Awake()
        {
            actions = GetComponents<IAction>();
        }

        public void StartAction(IAction action)
        {
            // Starting the action that is already current does nothing, so it is not cancelled
            // against itself. Passing null, as CancelCurrentAction does, cancels the current
            // action and leaves none.
            if (CurrentAction == action)
                return;

            CurrentAction?.Cancel();
            CurrentAction = action;
        }

        public void CancelCurrentAction()
        {
            StartAction(null);
        }

        public IAction GetActionByType(ActionType type)
        {
            foreach (var action in actions)
            {
                if (action.ActionType == type)
                    return action;
            }

            Debug.LogWarning("<color=red>There is no " + type + "action type</color>");
            return null;
        }
    }
}
