/*
 * Turns level-end notifications into standings, end-screen text, daily task progress, an analytics
 * event and the static OnLevelFinish event. SetCharacters, hooked to the level-start event, must
 * store the characters before OnLevelEnd ranks them. Ranking is by forward z position and records
 * the current player's place. A loss raises OnLevelFinish(false) at once. A win stores a finished
 * flag and raises OnLevelFinish(true) after about 0.6 s. GoogleReview runs the Play in-app review
 * request and launch flow.
 */
using DG.Tweening;
using Facebook.Unity;
using VELMELIX.Controllers.Playables;
using VELMELIX.Entity.Passables;
using VELMELIX.UI;
using VELMELIX.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using System.Threading.Tasks;
using UnityEngine;
using TMPro;
using Google.Play.Review;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using Sequence = DG.Tweening.Sequence;

namespace VELMELIX.Controllers.UI
{
    public class WinLoseController : MonoBehaviour
    {
        public static event Action<bool> OnLevelFinish;

        public static bool IsSuccessful;

        private ReviewManager _reviewManager;
        /// <summary>
        /// This is static so the list stored at level start is the one OnLevelEnd ranks, whichever
        /// instance receives the event.
        /// </summary>
        private static ActionController[] characters;

        /// <summary>
        /// A scene change unsubscribes this instance exactly as disabling it would.
        /// </summary>
        private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1) => OnDisable();

        private IEnumerator GoogleReview()
        {
            if (_reviewManager == null)
                _reviewManager = new ReviewManager();
            var requestFlowOperation = _reviewManager.RequestReviewFlow();
            yield return requestFlowOperation;
            // If either step fails, its error is logged and the coroutine stops, which leaves the
            // isFirstReview key in place.
            if (requestFlowOperation.Error != ReviewErrorCode.NoError)
            {
                Debug.Log(requestFlowOperation.Error);
                yield break;
            }
            var playReviewInfo = requestFlowOperation.GetResult();
            var launchFlowOperation = _reviewManager.LaunchReviewFlow(playReviewInfo);
            yield return launchFlowOperation;
            playReviewInfo = null;
            if (launchFlowOperation.Error != ReviewErrorCode.NoError)
            {
                Debug.Log(launchFlowOperation.Error);
                yield break;
            }
            PlayerPrefs.DeleteKey("isFirstReview"); //not to comm. again
        }

        private void OnEnable()
        {
            UnityGA.OnLevelEnd += OnLevelEnd;
            UnityGA.OnLevelStart += SetCharacters;
            SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
        }

        private void OnDisable()
        {
            UnityGA.OnLevelEnd -= OnLevelEnd;
            UnityGA.OnLevelStart -= SetCharacters;
            SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
        }

        public static void SetCharacters(ActionController[] c) => characters = c;

        //Data can be in diffrent scene and avatars
        public static void OnLevelEnd(bool isSuccesfull)
        {
            // Ordering is highest z first, so index 0 is furthest ahead. For example, z values 12,
            // 30 and 7 become 30, 12, 7.
            ActionController[] ordered = characters.OrderByDescending(c => c.transform.position.z).ToArray();
            Dictionary<int, string> standings = new Dictionary<int, string>();
            int playerIndex = 0;
            for (int i = 0; i < ordered.Length; i++)
            {
                standings.Add(i, ordered[i].name);
                PlayerPassableHandler passableHandler = ordered[i].GetComponent<PlayerPassableHandler>();
                // If no current player is found, playerIndex stays 0. If several are found, the
                // lowest-ranked one wins.
                if (passableHandler && passableHandler.IsCurrentPlayer) playerIndex = i;
            }
            GameEndHandle(isSuccesfull, standings, playerIndex);

            #region LevelTasks

            // Task progress advances only on a win and only while a Task1 key exists. The daily
            // index selects which Task key counts.
            if (isSuccesfull && PlayerPrefs.HasKey("Task1"))
            {
                // A missing key reads as 0. A stored 0 or 1 is incremented, while a stored 2 would
                // reach 3, so the key is deleted instead.
                if (!(PlayerPrefs.GetInt($"Task{UnityGA.dailyIndex}") + 1 >= 3))
                {
                    PlayerPrefs.SetInt($"Task{UnityGA.dailyIndex}",
                        PlayerPrefs.GetInt($"Task{UnityGA.dailyIndex}") + 1);
                }
                else
                {
                    PlayerPrefs.DeleteKey($"Task{UnityGA.dailyIndex}");
                }
            }
            // This event is sent for wins and losses alike. Without a Task1 key, the task id is
            // reported as NoTask.
            Talentify
                .Track()
                .SetProperty("CarNumber", LevelController.Level)
                .SetProperty("MainOrDaily", UnityGA.dailyIndex == 0 ? "Main" : "Daily")
                .SetProperty("TaskID", PlayerPrefs.HasKey("Task1") ? UnityGA.Tasks[0] : "NoTask")
                .SetProperty("TaskDifficulty", isSuccesfull ? "Complete" : "Fail")
                .SendEvent("#event/TujuanOut");

            #endregion
        }

        private static void GameEndHandle(bool isSuccesfull, Dictionary<int, string> standings, int playerIndex)
        {
            // Passing true also finds inactive end screens, so their texts are set before they are
            // shown.
            foreach (UIEnd end in FindObjectsOfType<UIEnd>(true))
                end.SetTexts(isSuccesfull, standings, playerIndex);
            foreach (EndingObjectHandler end in FindObjectsOfType<EndingObjectHandler>(true))
                end.SetTexts(isSuccesfull, standings, playerIndex);
            if (isSuccesfull)
            {
                PlayerPrefs.SetInt("levelFinished", 1);
            }
            else
            {
                OnLevelFinish(false);
                return;
            }

            // A 0.1 s delay plus a 0.5 s interval raises OnLevelFinish(true) about 0.6 s after the
            // win.
            Sequence s = DOTween.Sequence();
            s.SetDelay(0.1f)
                .AppendInterval(0.5f)
                .OnComplete(() => OnLevelFinish(true));
        }

        /// <summary>
        /// These editor context-menu entries trigger a win or a loss by hand.
        /// </summary>
        [ContextMenu("Win")]
        void W()
        {
            OnLevelEnd(true);
        }

        [ContextMenu("Fail")]
        void F()
        {
            OnLevelEnd(false);
        }
    }
}
