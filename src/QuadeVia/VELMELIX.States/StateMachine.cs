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
        }
        public void SetState(IState state) {
        }
        public void AddTransition(IState from, IState to, Func<bool> predicate) {
        }
        public void AddAnyTransition(IState to, Func<bool> predicate) {
        }
        private Transition GetTransition() {
            return null;
        }
    }
}
