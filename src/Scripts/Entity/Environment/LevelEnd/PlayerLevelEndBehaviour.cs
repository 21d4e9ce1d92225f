/*
 * Runs the player's end of level: winning at the finish, falling, and the rewarded-ad revive path.
 * It takes input from trigger entries, the player destroyer, the revive buttons and the Reviver.
 * It answers by raising static events that other systems listen to and by paying currency through
 * the CurrencyProcessor. The Rv flag, set on accept or decline, decides whether the reward ball
 * count is capped at the level objective.
 */
using GameCore;
using Lofelt.NiceVibrations;
using VELMELIX.Controllers.Playables;
using VELMELIX.Actions.Currencies;
using VELMELIX.Actions.Events.Environment.LevelEnd;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Destroyers;
using VELMELIX.Core;
using VELMELIX.Utility;
using VELMELIX.Entity.Gravitational;
using VELMELIX.UI.New;
using UnityEngine;
using Dinero.IAP;
using System;
using VELMELIX.Actions.Movement;
using VELMELIX.Utility;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class PlayerLevelEndBehaviour : MainLevelEndBehaviour
    {
        private ActionController _actionController;
        private IMover<Vector3, CharacterController> _mover;

        private Vector3 lastPositionBeforeHit;
        private int collectibleCountBeforeHit;

        private CharacterCollectibleHandler _collectibleHandler;

        /// <summary>
        /// Stays true while an ad started by a DeadPlayer hit is pending, so a second hit cannot
        /// start another one.
        /// </summary>
        private bool worked = false;
        private IGravityHolder gravityHolder;
        [SerializeField] private ParticleSystem ps;

        public static event Action<bool> OnReviveScreen;
        public static event Action OnReturnFromRevive;
        public static event Action<bool> OnStairStart;
        /// <summary>
        /// player must be assigned in the inspector before Awake, and the scene must contain a
        /// PlayerController, because the lookups here depend on both.
        /// </summary>
        protected override void Awake()
        {
            _actionController =  FindObjectOfType<ActionController>();
            _mover = FindObjectOfType<PlayerController>().GetComponent<IMover<Vector3, CharacterController>>();
            _collectibleHandler = player.GetComponent<CharacterCollectibleHandler>();
            gravityHolder = player.GetComponent<IGravityHolder>();
            base.Awake();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            PlayerCharacterDestroyer.OnPlayerEliminated += OnFall;
            ReviveNoButton.OnRvDecline += OnRvDecline;
            ReviveRVButton.OnRvAccept += OnRvAccept;
            // OnRvWorked is this class's own static event, so accepting or declining also routes
            // back into OnRvResult here.
            OnRvWorked += OnRvResult;
            
            Reviver.OnRevive += ReviveCanvasOnOnReviveChoice;
        }


        protected override void OnDisable()
        {
            base.OnDisable();
            PlayerCharacterDestroyer.OnPlayerEliminated -= OnFall;
            ReviveNoButton.OnRvDecline -= OnRvDecline;
            ReviveRVButton.OnRvAccept -= OnRvAccept;
            OnRvWorked -= OnRvResult;

            Reviver.OnRevive -= ReviveCanvasOnOnReviveChoice;
        }

        /// <summary>
        /// The bool from Reviver.OnRevive is ignored; the revive screen event is always raised with
        /// true.
        /// </summary>
        private void ReviveCanvasOnOnReviveChoice(bool obj)
        {
            OnReviveScreen?.Invoke(true);
        }

        public void SetHitData(Vector3 globalPosition,int collectibleCount)
        {
            lastPositionBeforeHit = globalPosition;
            collectibleCountBeforeHit = collectibleCount;
        }

        /// <summary>
        /// Stops all actions and announces the game end before moving the player to the spawn
        /// point. With standings, the player is lifted by bonusHeight, reactivated with
        /// bonusDeadVelocity and paid bonusReward. Otherwise the player is hidden and paid the ball
        /// count times LeftovertoMoney. For example, 10 balls at 1.5 pays 15, and Convert.ToInt32
        /// rounds any fraction half to even.
        /// </summary>
        protected override void OnTriggerEndPassable(bool standings)
        {
            ActionController.StopAllActions();
            OnEndGame?.Invoke();
            EventDelegator.InvokeEvent(GameFlow.GameEnd);
            _spawnPoint.RevertClouds();
            
            _mover.PlayerMover.ResetDefaults();
            _spawnPoint.SetDefaults();
            
            Vector3 standingsHeight = new Vector3(0, standings ? level.bonusHeight : 0, 0);
            player.position = _spawnPoint.transform.position + standingsHeight;
            player.rotation = _spawnPoint.transform.rotation;
            if (standings)
            {
                player.gameObject.SetActive(true);
                player.GetComponent<IGravityHolder>().velocity = level.bonusDeadVelocity;
                _spawnPoint.AfterLevelEnd();
                currencyProcessor.Execute(new RvRequest(level.bonusReward));
                return;
            }
            
            player.gameObject.SetActive(false);
            currencyProcessor.Execute(new RvRequest(Convert.ToInt32(GetBallCount() * Dev.LevelEnd.LeftovertoMoney)));
            
            
        }

        /// <summary>
        /// Logs a failed level, then chooses the restart button. With Dev.IAP.RestartLevel off it
        /// always calls RestartLevelButton0. With it on, it calls RestartLevelButton0 only when the
        /// saved flag "again" plus the level number is true; for level 5 that is "again5".
        /// </summary>
        protected override void OnFall()
        {
            UnityGA.LevelEnd(false);
            var mr = UI.GameUi.GetView<MainMenu>();
            if (!Dev.IAP.RestartLevel)
            {
                mr.RestartLevelButton0();
            }
            else
            {
                if (Main.VELMELIXSaveManager.Load<bool>($"again{level.data.level}"))
                    mr.RestartLevelButton0();
                else
                    mr.RestartLevelButton();
            }
            
        }

        /// <summary>
        /// A DeadPlayer hit starts the fail flow once. If AdF is 0 it falls at once. Otherwise it
        /// ends the game and shows an ad: the first callback opens the revive screen and the second
        /// falls. Both paths reset worked, so a later hit can trigger again.
        /// </summary>
        protected override void OnTriggerEnter(Collider other)
        {
            base.OnTriggerEnter(other);
            if (other.CompareTag("DeadPlayer") && !worked)
            {
                worked = true;
                if (Dev.IAP.AdF==0)
                {
                    OnFall();
                    worked = false;
                    return;
                }
                OnEndGame?.Invoke();
                EventDelegator.InvokeEvent(GameFlow.GameEnd);
                UnityAdsManager.Instance.Show(tr =>
                {
                    print("1111111111");
                    print(tr);
                    
                    worked = false;
                    UIManager.instance.ShowUI(Screen.Revive);
                    OnReviveScreen?.Invoke(false);

                } , () =>
                {
                    print("eeeeeeeeeeeee");
                    print("eeeeeeeeeeeee111");
                    OnFall();
                    worked = false;
                   
                });


            }
        }

        /// <summary>
        /// On a win, the special animation plays when extraCollectibleCount reaches the objective;
        /// otherwise typic plays. The reward is GetBallCount times CollectibleObjectiveReward. It
        /// is paid and saved, and the same amount goes out through OnRewardMany.
        /// </summary>
        protected override void End()
        {
            level.VibrateEnd();
            UIManager.instance.UIGroup(Screen.Win);
            
            ps.gameObject.SetActive(true);
            crowdManager.FetchAll();
            if (_collectibleHandler.extraCollectibleCount >= level.objective)
                animator.SetTrigger("special");
            else
                animator.SetTrigger("typic");
            currencyProcessor.Execute(new RvRequest(GetBallCount() * Dev.LevelEnd.CollectibleObjectiveReward));
            currencyProcessor.Execute(new SaveCurrency());
            OnRewardMany?.Invoke(GetBallCount() * Dev.LevelEnd.CollectibleObjectiveReward,2f);
            OnEnd?.Invoke();
            UnityGA.LevelEnd(true);
        }

        /// <summary>
        /// Rv is set first, so every later GetBallCount returns the uncapped count, which is then
        /// doubled for OnRewardMany. The particle system and animator are re-parented under playerT
        /// and zeroed so they follow the player.
        /// </summary>
        private void OnRvAccept()
        {
            Rv = true;
            UIManager.instance.ShowUI(Screen.Win);
            ps.transform.SetParent(playerT);
            ps.transform.localPosition = Vector3.zero;
            ps.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
            ps.gameObject.SetActive(true);
            
            animator.transform.SetParent(playerT);
            animator.transform.localPosition = Vector3.zero;
            crowdManager.FetchAll();
            
            StartCoroutine(nameof(FixWorked));
            StartCoroutine(nameof(Delay));
            OnRewardMany?.Invoke(GetBallCount() * Dev.LevelEnd.CollectibleObjectiveReward * 2,2f);
            OnRvWorked?.Invoke(true,null);
            OnStairStart?.Invoke(true);
        }

        /// <summary>
        /// Unhooks HandleCollect while the spawn point is reset, so any collected event raised
        /// during SetSpawnPoint does not reach it, then hooks it back.
        /// </summary>
        private void FixWorked()
        {
            _collectibleHandler.collected -= _collectibleHandler.HandleCollect;
            level.SetSpawnPoint();
            _collectibleHandler.collected += _collectibleHandler.HandleCollect;
        }

        /// <summary>
        /// Fills the handler straight up to the objective with HandleCollect unhooked, so these
        /// writes are not counted twice. It then fires OnEnd, plays the special animation and
        /// triples this object's scale.
        /// </summary>
        private void Delay()
        {
            _collectibleHandler.collected -= _collectibleHandler.HandleCollect;
            _collectibleHandler.CatchGrowth(0, (int) level.objective);
            _collectibleHandler.HandleCollect(default,default,level.objective);
            _collectibleHandler.CollectCollectible(level.objective);
            OnEnd?.Invoke();
            animator.SetTrigger("special");
            transform.localScale = 3f * Vector3.one;
            _collectibleHandler.collected += _collectibleHandler.HandleCollect;
        }

        /// <summary>
        /// Clearing Rv caps rewards at the objective. The continuation raises OnReviveScreen(false)
        /// after OnRvResult has run OnFall.
        /// </summary>
        private void OnRvDecline()
        {
            Rv = false;
            OnRvWorked?.Invoke(false, () => OnReviveScreen?.Invoke(false));
        }

        /// <summary>
        /// then runs last, whether or not the player was revived.
        /// </summary>
        private void OnRvResult(bool revived, Action then)
        {
            if (revived) UnityGA.LevelEnd(true);
            else OnFall();
            then?.Invoke();
        }

        /// <summary>
        /// With 25 extra balls and an objective of 20, this gives 25 after an accepted revive and
        /// 20 otherwise. The objective is cast to int, which drops any fraction.
        /// </summary>
        public int GetBallCount() => Rv? _collectibleHandler.extraCollectibleCount : Math.Min(_collectibleHandler.extraCollectibleCount,(int)level.objective);

        public static event Action OnEnd;
        public static event Action OnEndGame;
        public static event Action<int, float> OnRewardMany;
        public static event Action<bool, Action> OnRvWorked;

        [SerializeField] private Transform player;
        [SerializeField] private Transform playerT;
        [SerializeField] private Animator animator;
        [SerializeField] private SpawnPoint _spawnPoint;
        [SerializeField] private LevelSettings level;
        [SerializeField] private CrowdManager crowdManager;
        [SerializeField] private CurrencyProcessor currencyProcessor;
        /// <summary>
        /// Starts false, so the ball count stays capped until a revive is accepted.
        /// </summary>
        private bool Rv;
    }
}
