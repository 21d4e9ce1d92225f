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
        }

        public void Play(string state) => CallAnimation(state, null);

        public void ChangeAnimationState(string state, int key, bool force, float speed) => Play(state);

        public void SetAnimator(Animator anim)
        {

        }

        public AnimatorStateInfo CurrentStateInfo { get => animator.GetCurrentAnimatorStateInfo(0); }

        public void CallAnimation(string paramater, object paramaterValue)
        {
        }

        private void TriggerAnimation(string paramater, object paramaterValue, AnimationInfoHolder active)
        {

        }

        private static void SetActiveCurrentAnimationObjects(AnimationInfoHolder active, bool activate)
        {

        }

        public void UpdateParamater(string parameter, float value)
        {
        }

        public void ChangeParameterOnAnimator(string parameter, ParameterType type, object paramaterValue)
        {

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
