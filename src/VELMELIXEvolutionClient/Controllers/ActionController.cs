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

        }

        public void CancellAllActions() { }

        public void Last()
        {
        }

        public void OnSpeedUpdate(bool boosted)
        {
            if (boosted && TryGetComponent(out Actions.Movement.MovementBase movement))
                movement.Speed *= 2f;
        }

        public static void StopAllActions()
        {
        }
    }
}
