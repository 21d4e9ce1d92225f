/*
 * State interface with Tick, OnEnter and OnExit hooks and a canTransitionItSelf flag.
 */
namespace VELMELIX.States
{
    public interface IState
    {
        bool canTransitionItSelf { get; set; }
        void Tick();
        void OnEnter();
        void OnExit();
    }
}
