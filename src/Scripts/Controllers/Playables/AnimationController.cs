/*
 * Drives an Animator through named parameters and switches the scene objects and particle systems
 * tied to each parameter. CallAnimation looks the name up in the serialized holders, turns off the
 * objects of the previously active holder, turns on the new holder's objects, then sets the
 * Animator parameter by the holder's type. Awake stores the last instance to wake in the static
 * Instance and takes the Animator from its children, which SetAnimator can later replace.
 */
using System;
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class AnimationController : MonoBehaviour
    {
        private Animator animator;

        [SerializeField] private AnimationInfoHolder[] animationInfoHolders;
        private AnimationInfoHolder active;
        private int baseLayerIndex;

        public const int IDLE_KEY = 0;

        public static AnimationController Instance { get; private set; }

        public ActionController actionController { get; private set; }

        private void Awake()
        {
            Instance = this;
            actionController = GetComponentInParent<ActionController>();
            animator = GetComponentInChildren<Animator>();
        }

        public void Play(string state) => CallAnimation(state, null);

        /// <summary>
        /// Key, force and speed are ignored, so this only plays the state by name.
        /// </summary>
        public void ChangeAnimationState(string state, int key, bool force, float speed) => Play(state);

        public void SetAnimator(Animator anim)
        {
            animator = anim;
        }

        public AnimatorStateInfo CurrentStateInfo { get => animator.GetCurrentAnimatorStateInfo(0); }

        public void CallAnimation(string paramater, object paramaterValue)
        {
            // The first holder whose parameter matches exactly is used, and a name with no holder
            // leaves both the objects and the Animator untouched.
            var holder = Array.Find(animationInfoHolders, h => h.parameter == paramater);
            if (holder != null) TriggerAnimation(paramater, paramaterValue, holder);
        }

        private void TriggerAnimation(string paramater, object paramaterValue, AnimationInfoHolder active)
        {
            // The old holder is switched off before the swap. Calling the same holder twice turns
            // its objects off and straight back on, which stops and replays its particle systems.
            SetActiveCurrentAnimationObjects(this.active, false);
            this.active = active;
            SetActiveCurrentAnimationObjects(active, true);
            ChangeParameterOnAnimator(paramater, active.parameterType, paramaterValue);
        }

        private static void SetActiveCurrentAnimationObjects(AnimationInfoHolder active, bool activate)
        {
            if (active == null) return;
            foreach (var go in active.toActivate) go.SetActive(activate);
            foreach (var go in active.toPlay)
            {
                // Each toPlay object is expected to carry a ParticleSystem.
                var ps = go.GetComponent<ParticleSystem>();
                if (activate) ps.Play();
                else ps.Stop();
            }
        }

        public void UpdateParamater(string parameter, float value)
        {
            animator.SetFloat(parameter, value);
        }

        public void ChangeParameterOnAnimator(string parameter, ParameterType type, object paramaterValue)
        {
            switch (type)
            {
                case ParameterType.Trigger: animator.SetTrigger(parameter); break;
                // The value goes through Convert, so a string "3" or a long 3 both set the integer
                // 3. None matches no case and sets nothing.
                case ParameterType.Integer: animator.SetInteger(parameter, Convert.ToInt32(paramaterValue)); break;
                case ParameterType.Float: animator.SetFloat(parameter, Convert.ToSingle(paramaterValue)); break;
                case ParameterType.Bool: animator.SetBool(parameter, Convert.ToBoolean(paramaterValue)); break;
            }
        }

        public bool IsInTransition() => false;

        [Serializable]
        private class AnimationInfoHolder
        {
            public ParameterType parameterType;
            public string parameter;

            public GameObject[] toActivate;
            public GameObject[] toPlay;
        }

        public enum ParameterType { Trigger, Integer, Float, None, Bool }
    }
}
