/*
 * Immutable pairing of a target IState with a Func<bool> condition, both fixed at construction.
 */
using System;
using VELMELIX.States;

namespace VELMELIX.Transitions
{
    public class Transition
    {
        public Transition(IState to, Func<bool> condition)
        {
            To = to;
            Condition = condition;
        }

        public IState To { get; }
        public Func<bool> Condition { get; }
    }
}
