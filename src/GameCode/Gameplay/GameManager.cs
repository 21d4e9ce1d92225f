using UnityEngine;
namespace VELMELIX.Core
{
    public class GameManager : MonoBehaviour
    {
        public static event System.Action Playable;
        private static GameManager Instance;
        [SerializeField]
        private bool isDebug;
        public static bool IsDebug {
            get;
            private set;
        } = false;
        public static event System.Action OnBeforeNewLevel;
        private void Awake()
        {
        }
        private void OnSupersonicLoadedEvent(bool success,
            SupersonicWisdomSDK.SwRemoteConfigError error)
        {
        }
        public static void OnSupersonicReadyEvent()
        {
        }
        public static void Restart()
        {
        }
        public static void LoadNextScene()
        {
        }
        public static void LoadBonusScene()
        {
        }
        private void Start()
        {
        }
        public static void StartGame()
        {
        }
    }
}
