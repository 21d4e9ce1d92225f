/*
 * Handles the end-of-level fall and the end animation.
 */
using VELMELIX.Controllers.Caching;
using VELMELIX.Entity;
using UnityEngine;

namespace VELMELIX.Animations
{
    public class EndStageAnimationEventHandler : MonoBehaviour
    {
         public bool shouldFall;

        /// <summary>
        /// Pushes the rigidbody only when shouldFall is set, using VelocityChange so mass is
        /// ignored. The switch to PostLevel happens either way.
        /// </summary>
        [SerializeField] private void OnStartFall()
        {
            if (shouldFall)
                GetComponent<Rigidbody>().AddForce(AnimationCacher.AddForceToStageEndFall, ForceMode.VelocityChange);
            
            GetComponent<AutomatedPlayerInput>().SetStage(GameStateController.GameStage.PostLevel);
        }

        public void StartAnimate()
        {
            // Blends into the second level-end state over 0.05.
            GetComponent<IAnimatorBlender>().Blend(AnimationCacher.AnimationStatesLevelEnd[1], 0.05f);
        }
    }
}
