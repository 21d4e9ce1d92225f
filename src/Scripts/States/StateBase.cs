/*
 * Abstract IState base; subclasses implement everything except OnExit, which does nothing by
 * default.
 */
namespace VELMELIX.States
{
    public abstract class StateBase : IState
    {
        public abstract bool canTransitionItSelf { get; set; }
        public abstract void Tick();
        public abstract void OnEnter();
        public virtual void OnExit()
        {
        }
    }
}
