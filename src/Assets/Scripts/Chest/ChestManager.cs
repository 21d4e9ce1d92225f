/*
 * Drives the key-limited chest screen: it hands out rewards in a fixed repeating order, counts
 * keys down, and switches the footer between an ad-offer state and a continue state. UIChest
 * checks CanOpen, then calls ChestOpened for the reward and NextState to spend a key. Key changes
 * go out through OnKeyAmountChanged, and running out goes out through OnKeysFinished. Keys reset
 * to zero on enable, so nothing opens until AddExtraKeys fills them. The no-thanks handler is
 * attached when the ad offer is shown and detached when used, on disable, or when the offer is
 * hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using VELMELIX.Core;

public class ChestManager : MonoBehaviour
{
    [SerializeField] private int maxKeyCount;
    [SerializeField] private int maxChestCount;
    [SerializeField] private UIChestAdButton adButton;
    [SerializeField] private UINoThanksHolder noThanksHolder;
    [SerializeField] private Button continueButton;
    int collectibleQueueIndex;
    private CollectableObject collectibleObject;
    bool collectibleGiven;
    [SerializeField] private List<int> coinAmounts;
    [SerializeField] private Image rewardIcon;
    [SerializeField] private TextMeshProUGUI cashText;
    [SerializeField] private GameObject rvReadyObj;
    [SerializeField] private GameObject loadingObj;

    private int currentKeyCount;
    private int currentChestCount;
    
    public event Action<int> OnKeyAmountChanged;
    public event Action OnKeysFinished;

    private void Start()
    {
        ToggleRVButton(true);
        // Continue always loads the next scene, and the no-thanks path reaches it by invoking this
        // click.
        continueButton.onClick.AddListener(GameManager.LoadNextScene);
    }

    List<Reward> rewards;
    /// <summary>
    /// Rewards are read once and cached, then cycled by chest count: with 3 rewards, the fourth
    /// chest (count 3) gets rewards[0] again. The count rises before logging, so the first chest is
    /// reported as 1.
    /// </summary>
    public Reward ChestOpened()
    {
        if (rewards == null)
            rewards = StaticDataManager.PseudoRandomChestRewards;
        var reward = rewards[currentChestCount % rewards.Count];
        currentChestCount++;
        FirebaseAnalytics.LogEvent(GameEvents.ChestOpened, new Parameter(GameEvents.Chest.ChestType, reward.Type),
            new Parameter(GameEvents.Chest.ChestCount, currentChestCount.ToString()));
        return reward;
    }

    private void KeysFinished()
    {
        OnKeysFinished?.Invoke();
        // Subscribers run first, and the ad button, continue button and no-thanks holder are only
        // shown after the end of the frame.
        StartCoroutine(WaitForOnKeysFinished());
    }
    
    private void ToggleRVButton(bool available)
    {
        if (available)
        {
            adButton.gameObject.SetActive(true);
            continueButton.interactable = false;
            
            continueButton.GetComponentInChildren<TextMeshProUGUI>().text = "No Ads";
            noThanksHolder.gameObject.SetActive(false);
            noThanksHolder.OnNoThanks += NoThanksInterstitialListenerChestManager;
        }else
        {
            continueButton.interactable = true;
            continueButton.GetComponentInChildren<TextMeshProUGUI>().text = "No Ads";
            noThanksHolder.gameObject.SetActive(false);
            adButton.gameObject.SetActive(false);
            noThanksHolder.OnNoThanks -= NoThanksInterstitialListenerChestManager;
        }
    }

    private void OnEnable()
    {
        currentKeyCount = 0;
    }
    
    private void OnDisable()
    {
        noThanksHolder.OnNoThanks -= NoThanksInterstitialListenerChestManager;
    }
    
    private IEnumerator WaitForOnKeysFinished()
    {
        yield return new WaitForEndOfFrame();
        adButton.gameObject.SetActive(true);
        continueButton.interactable = true;
        noThanksHolder.gameObject.SetActive(true);
    }

    public bool CanOpen()
    {
        return currentKeyCount > 0;
    }

    public void AddExtraKeys()
    {
        currentKeyCount = maxKeyCount;
        // Sets keys to the full maximum rather than adding to them, and redraws the key icons.
        OnKeyAmountChanged.Invoke(currentKeyCount);
    }
    
    public void NextState()
    {
        currentKeyCount--;
        
        // Keys reaching zero also triggers KeysFinished, so with maxKeyCount 3 the third call does
        // it. Icons update before the finish event fires.
        if (currentKeyCount == 0)
        {
            OnKeyAmountChanged.Invoke(currentKeyCount);
            KeysFinished();
        }else
        {
            OnKeyAmountChanged.Invoke(currentKeyCount);
        }
    }

    private void NoThanksInterstitialListenerChestManager()
    {
        FirebaseAnalytics.LogEvent(GameEvents.NoThanksGiveUp, new Parameter(GameEvents.Video.Ad_type, GameEvents.Chest.NameSpace));
        // Detached first, so a repeated no-thanks cannot log or advance twice.
        noThanksHolder.OnNoThanks -= NoThanksInterstitialListenerChestManager;
        
        adButton.gameObject.SetActive(false);
        continueButton.interactable = true;
        continueButton.onClick.Invoke();
    }
}
