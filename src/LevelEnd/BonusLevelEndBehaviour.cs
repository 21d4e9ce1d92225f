/*
 * Finishes a bonus level. After the base delay and a short fixed-update wait, it zooms the camera
 * in and plays the success sound. If a bonus timer exists, it waits for the timer to finish hiding
 * before ending. Ending stops the flavor animation, shuts down the golden corridor, shows the
 * golden stage outro and raises OnBonusEnd with true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SuperPupSystems.Helper;
using VELMELIX.GoldenRush;
using VELMELIX.Interactions;
using VELMELIX.Sound;
using VELMELIX.UI.Stage.Visuals.UIAnim;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd {
    public class BonusLevelEndBehaviour : LevelEndBehaviourBase {
        public static event Action<bool> OnBonusEnd;
        protected override IEnumerator TriggerEnd(float waitTime = 0)
        {
            yield return base.TriggerEnd(waitTime);
            yield return this.WaitForFixedUpdates(0.05f);
            
            Camera.main.GetComponent<CameraZoom>().ZoomInEnd(0.5f,1f,() =>
            {
                ServiceLocator.Get<ISoundManager>().PlayOneShot(SoundConstant.Success);

                if (UIBonusTimer.Instance != null)
                {
                    // This is a one-shot subscription: the handler unsubscribes itself before
                    // calling End, so a later timer finish does not end the level again.
                    UIBonusTimer.Instance.OnTimerFinished += UIBonusTimerOnOnTimerFinished;
                    UIBonusTimer.Instance.Hidetimer(3f);
                    return;
                }
                
                End();
            });
            
        }

        private void OnEnable()
        {
            // TriggerEnd is attached to the bonus chain success event only between OnEnable and
            // OnDisable.
            CollectItemHelper.OnBonusChainSuccess += TriggerEnd;
        }

        private void UIBonusTimerOnOnTimerFinished()
        {
            UIBonusTimer.Instance.OnTimerFinished -= UIBonusTimerOnOnTimerFinished;
            End();
        }

        private void OnDisable()
        {
            CollectItemHelper.OnBonusChainSuccess -= TriggerEnd;
        }

        protected override void End()
        {
            base.End();
            ColorSelector.instance.GetComponentInChildren<UIFlavor>().AnimStop();

            GoldenRushManager.Instance.goldenCorridorController.gameObject.SetActive(false);

            GoldenRushManager.Instance.goldenCorridorController.GameEnd();
            
            GoldenRushManager.Instance.uiGoldenStageOutro.transform.parent.gameObject.SetActive(true);
            GoldenRushManager.Instance.uiGoldenStageOutro.OutroAnimation();

            OnBonusEnd?.Invoke(true);
            // This clears the shared static flag that base.End just set, so after a bonus end
            // every level end reads it as not ended.
            _levelEnded = false;
        }
    }
}
