/*
 * Runs an AI racer's two-state loop: it collects blocks until stackSize are held, places them
 * until none remain, then collects again. Start builds both states from the collectible handler
 * and path requester on the same object, and Update ticks the state machine every frame.
 */
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.States;
using VELMELIX.States.AIBehaviourStates;
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class AIBehaviourHandler : MonoBehaviour
    {
        [SerializeField] private int stackSize = 10;
        [SerializeField] private float sabotageRatio;

        private StateMachine _stateMachine;

        private void Start()
        {
            var collectibleHandler = GetComponent<CharacterCollectibleHandler>();
            var pathRequester = GetComponent<IAStarPathRequester>();
            var collect = new CollectBehavior(collectibleHandler.color, pathRequester, collectibleHandler);
            var place = new PlacerBehavior(sabotageRatio, collectibleHandler.color, pathRequester, collectibleHandler);

            _stateMachine = new StateMachine();
            // With stackSize 4, the collect state hands over once CollectedCount reaches 4.
            _stateMachine.AddTransition(collect, place, () => collectibleHandler.CollectedCount >= stackSize);
            _stateMachine.AddTransition(place, collect, () => collectibleHandler.CollectedCount == 0);
            _stateMachine.SetState(collect);
        }

        private void Update()
        {
            _stateMachine.Tick();
        }
    }
}
