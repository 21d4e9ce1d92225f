/*
 * Runs one active state and switches it through predicate transitions. Tick first tests the
 * any-state transitions, then those registered for the current state's runtime type, and switches
 * to the target of the first whose predicate is true. It then ticks whichever state is current.
 * Transitions are keyed by Type, so every instance of a state class shares one list.
 */
using System;
using System.Collections.Generic;
using VELMELIX.Transitions;
using UnityEngine;

namespace VELMELIX.States {
    public class StateMachine {
        public IState _currentState { get; private set; }

        Dictionary<Type, List<Transition>> _transitions = new Dictionary<Type, List<Transition>>();
        List<Transition> _currentTransitions = new List<Transition>();
        List<Transition> _anyTransitions = new List<Transition>();

        private static List<Transition> _emptyTransitions = new List<Transition>(0);

        private string name;
        public void Tick() {
            var transition = GetTransition();
            if (transition != null)
                SetState(transition.To);
            _currentState?.Tick();
        }
        public void SetState(IState state) {
            // Re-entering the current state is ignored unless that state sets canTransitionItSelf;
            // otherwise the old state's OnExit runs before the new state's OnEnter.
            if (state == _currentState && !state.canTransitionItSelf)
                return;
            _currentState?.OnExit();
            _currentState = state;
            // TryGetValue leaves the out value null on a miss, so the shared empty list keeps
            // GetTransition's loop from iterating over null.
            if (!_transitions.TryGetValue(state.GetType(), out _currentTransitions))
                _currentTransitions = _emptyTransitions;
            state.OnEnter();
        }
        public void AddTransition(IState from, IState to, Func<bool> predicate) {
            // The chained assignment stores one new list both in the dictionary and in the local
            // that receives the transition.
            if (!_transitions.TryGetValue(from.GetType(), out var transitions))
                _transitions[from.GetType()] = transitions = new List<Transition>();
            transitions.Add(new Transition(to, predicate));
        }
        public void AddAnyTransition(IState to, Func<bool> predicate) {
            _anyTransitions.Add(new Transition(to, predicate));
        }
        private Transition GetTransition() {
            // Any-state transitions are checked before, and so win over, the current state's own
            // transitions.
            foreach (var transition in _anyTransitions)
                if (transition.Condition())
                    return transition;
            foreach (var transition in _currentTransitions)
                if (transition.Condition())
                    return transition;
            return null;
        }
    }
}
