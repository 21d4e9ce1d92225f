/*
 * Starts gameplay once the Supersonic Wisdom SDK is ready and offers static entry points for
 * restarting, advancing, or loading the bonus level. Awake registers the instance and the SDK
 * listeners. StartGame can be reached from either the ready callback or Start, and the started
 * flag lets only the first call raise the start flow event, the Playable event and the analytics
 * level start. Each level-change method raises OnBeforeNewLevel before loading, so listeners run
 * while the old scene is still present.
 */
using UnityEngine;
using SupersonicWisdomSDK;
using VELMELIX.Save;
using VELMELIX.SceneManagement;
using VELMELIX.Controllers.Playables;
namespace VELMELIX.Core
{
    public class GameManager : MonoBehaviour
    {
        public static event System.Action Playable;
        private static GameManager Instance;
        [SerializeField]
        private bool isDebug;
        private bool started;
        public static bool IsDebug {
            get;
            private set;
        } = false;
        public static event System.Action OnBeforeNewLevel;
        private void Awake()
        {
            // The static methods act on whichever instance ran Awake last.
            Instance = this;
            IsDebug = isDebug;
            SupersonicWisdom.Api.AddOnLoadedListener(OnSupersonicLoadedEvent);
            SupersonicWisdom.Api.AddOnReadyListener(OnSupersonicReadyEvent);
        }
        private void OnDestroy()
        {
            SupersonicWisdom.OnLoadedEvent -= OnSupersonicLoadedEvent;
            SupersonicWisdom.OnReadyEvent -= OnSupersonicReadyEvent;
        }
        private void OnSupersonicLoadedEvent(bool success,
            SupersonicWisdomSDK.SwRemoteConfigError error)
        {
            if (this) Debug.Log($"Supersonic Wisdom loaded: {success} ({error})");
        }
        public static void OnSupersonicReadyEvent()
        {
            StartGame();
        }
        public static void Restart()
        {
            OnBeforeNewLevel?.Invoke();
            LevelLoader.LoadLevel(LevelLoader.GetCurrentScene().buildIndex);
        }
        public static void LoadNextScene()
        {
            OnBeforeNewLevel?.Invoke();
            // Pre-increments the saved level before loading, so from level 3 this loads level 4.
            LevelLoader.LoadLevel(++SaveSystem.Level);
        }
        public static void LoadBonusScene()
        {
            OnBeforeNewLevel?.Invoke();
            LevelLoader.LoadLevel("Bonus");
        }
        private void Start()
        {
            // Handles an SDK that is already ready by Start; the started flag stops a second start
            // if the ready callback also arrives.
            if (SupersonicWisdom.IsReady) StartGame();
        }
        public static void StartGame()
        {
            // Returns when no manager has woken yet or the game has already started.
            if (!Instance || Instance.started) return;
            Instance.started = true;
            EventDelegator.InvokeEvent(GameFlow.Start);
            Playable?.Invoke();
            UnityGA.LevelStart(FindObjectsOfType<ActionController>());
        }
    }
}
