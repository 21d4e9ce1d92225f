/*
 * Runs the end-of-level screens: paying out a bonus reward, animating coins into a counter and
 * switching result panels. BonusLevelEnd shows the bonus amount and offers a rewarded ad that
 * either triples the payout or replays the current scene. After a payout it waits two seconds and
 * loads the saved level. CoinAnimation spawns flying coin images one at a time and raises a
 * counter text as each one lands. EndCanvas picks the bonus or normal panel. EndingObjectHandler
 * is the shared base that waits for a decline or an ad reward and then hands control to its
 * subclass through StartLevelCoroutine.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using VELMELIX.Save;
using VELMELIX.SceneManagement;

public class BonusLevelEnd : MonoBehaviour
{
    /// <summary>
    /// Static handles assigned in Awake let other code reach this screen and its coin icon without
    /// a reference; a later instance overwrites them.
    /// </summary>
    public static BonusLevelEnd instance;
    [SerializeField] private RectTransform coinImage;
    public static RectTransform CoinImage;
    [SerializeField] private TextMeshProUGUI bonusCashText;
    [SerializeField] private TextMeshProUGUI bonusButtonCashText;
    [SerializeField] private TextMeshProUGUI mainCashText;
    private int bonusAmount;
    [SerializeField] private GameObject rvReadyObjX3;
    [SerializeField] private GameObject loadingObjX3;
    [SerializeField] private GameObject rvReadyObjPlayAgain;
    [SerializeField] private GameObject loadingObjPlayAgain;
    [SerializeField] private GameObject bonusNoThanksButton;
    [SerializeField] private GameObject bonusButton;
    [SerializeField] private GameObject bonusPlayAgainButton;
    [SerializeField] private VELMELIX.Entity.Ads.CoinAnimation3D ca3D;
    /// <summary>
    /// Static, so it survives the scene reload in PlayAgainRewardGiven; while true,
    /// SetBonusCashText hides the play-again button, allowing only one replay per bonus.
    /// </summary>
    public static bool PlayedBonus = false;
    private bool playAgain = false;
    private bool rewardGiven = false;

    private void Awake()
    {
        instance = this;
        CoinImage = coinImage;
    }

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled screen stops reacting to
        // availability changes.
        IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent += ToggleRVButton;
    }

    private IEnumerator BonusNoThanksCoroutine()
    {
        // The decline button appears only after two seconds, and only if the tripled reward has
        // not already been granted.
        yield return new WaitForSeconds(2f);
        bonusNoThanksButton.SetActive(!rewardGiven);
    }

    /// <summary>
    /// Entry point for the screen. For example, an amount of 40 shows 40 and 120 on the triple
    /// button.
    /// </summary>
    public void SetBonusCashText(int amount)
    {
        bonusAmount = amount;
        bonusCashText.text = amount.ToString();
        bonusButtonCashText.text = (amount * 3).ToString();
        bonusPlayAgainButton.SetActive(!PlayedBonus);
        SetCashText();
        // The availability event reports only changes, so the buttons are synced once with the
        // current state here.
        ToggleRVButton(IronSourceMediation.IsRewardAvailable());
        StartCoroutine(BonusNoThanksCoroutine());
    }

    public void BonusRVButton()
    {
        IronSourceMediation.Instance.ShowRewardedAd(BonusRewardGiven);
    }

    public void PlayAgainButton()
    {
        IronSourceMediation.Instance.ShowRewardedAd(PlayAgainRewardGiven);
    }

    private void RewardedClosed()
    {
    }

    private void PlayAgainRewardGiven()
    {
        PlayedBonus = true;
        // Reloads the active scene by build index, with PlayedBonus already set so the replay
        // hides this option.
        LevelLoader.LoadLevel(LevelLoader.GetCurrentScene().buildIndex);
    }

    private void BonusRewardGiven()
    {
        // Guards against a second reward callback tripling the amount again, for example turning
        // 120 into 360.
        if (rewardGiven)
            return;
        rewardGiven = true;
        bonusAmount *= 3;
        StartLevelCoroutine();
    }

    public void BonusNoThanksButton()
    {
        // Declining pays the untripled amount through the same payout path.
        StartLevelCoroutine();
    }

    private void OnDisable()
    {
        IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent -= ToggleRVButton;
    }

    /// <summary>
    /// For both the triple button and the play-again button, exactly one of the ready and loading
    /// objects is visible.
    /// </summary>
    private void ToggleRVButton(bool available)
    {
        rvReadyObjX3.SetActive(available);
        loadingObjX3.SetActive(!available);
        rvReadyObjPlayAgain.SetActive(available);
        loadingObjPlayAgain.SetActive(!available);
    }

    public void SetCashText()
    {
        mainCashText.text = GameData.Cash.ToString();
    }

    private void StartLevelCoroutine()
    {
        // Hiding every button stops a second payout or replay from starting during the two-second
        // wait.
        bonusButton.SetActive(false);
        bonusNoThanksButton.SetActive(false);
        bonusPlayAgainButton.SetActive(false);
        if (ca3D)
            ca3D.SetCoinAnimation(bonusAmount, true);
        // Coins are credited through the first CoinManager found in the scene; the 3D animation
        // runs only if one is assigned.
        FindObjectOfType<CoinManager>().AddCoin(bonusAmount);
        StartCoroutine(WaitForSwitchPanel());
    }

    private IEnumerator WaitForSwitchPanel()
    {
        yield return new WaitForSeconds(2f);
        // Reset before leaving, so the next bonus level offers play-again again.
        PlayedBonus = false;
        LevelLoader.LoadLevel(SaveSystem.Level);
    }

    public void UpdateCash()
    {
        SetCashText();
    }
}

public class CoinAnimation : MonoBehaviour
{
    [SerializeField] private VELMELIX.UI.UIEnd uiEnd;

    [SerializeField] private Transform[] coins;
    [SerializeField] protected Transform target;
    [SerializeField] private Transform standingsParent;
    [SerializeField] private UICoinImage coinImagePrefab;

    /// <summary>
    /// Upper bound on how many coin images fly. timePerCoin is both the spawn interval and the
    /// flight time given to each image.
    /// </summary>
    [SerializeField] protected int animatedCoinAmount = 50;
    [SerializeField] protected float timePerCoin = 0.2f;
    protected int currentCoin;
    protected int flyingCoins;
    protected float moveToPivotTimeTotal;
    private TextMeshProUGUI countText;

    /// <summary>
    /// Static total to animate, read by every calculation below.
    /// </summary>
    public static int LevelCash = 0;

    private bool fromBonus = false;

    private void Awake()
    {
    }

    public void PlayAnimation()
    {
    }

    public void PlayAnimationWithParam(TextMeshProUGUI tmpText, bool place)
    {
        StartCoroutine(AnimateCoins(tmpText));
    }

    public void AnimationEndEvent()
    {
    }

    private IEnumerator AnimateCoins(TextMeshProUGUI origin)
    {
        countText = origin;
        int coinPerImage = GetCoinPerImage();
        // Worked example with animatedCoinAmount 50: LevelCash 101 gives 3 per image, 101/3 = 33,
        // remainder 2, so 34 images. LevelCash 0 gives zero images and nothing spawns.
        flyingCoins = LevelCash / coinPerImage + (GetLastCoinImage(coinPerImage) > 0 ? 1 : 0);
        moveToPivotTimeTotal = timePerCoin * flyingCoins;
        for (int i = 0; i < flyingCoins; i++)
        {
            UICoinImage coin = Instantiate(coinImagePrefab, transform.position, Quaternion.identity, transform);
            coin.target = target;
            coin.ManualTimeInit(timePerCoin);
            yield return new WaitForSeconds(timePerCoin);
            // Re-reads the displayed number before each increment; if the text is not an integer,
            // TryParse sets currentCoin to 0.
            int.TryParse(origin.text, out currentCoin);
            OnSingleCoinArrived(i);
        }
        yield return WaitForAnimationFinish();
    }

    protected virtual int GetLastCoinImage(int coinPerImage)
    {
        return LevelCash % coinPerImage;
    }

    protected virtual int GetCoinPerImage()
    {
        // Max keeps the divisor at least 1 when LevelCash is zero or below.
        return Mathf.Max(1, Mathf.CeilToInt((float)LevelCash / animatedCoinAmount));
    }

    protected virtual void OnSingleCoinArrived(int coin)
    {
        int coinPerImage = GetCoinPerImage();
        // Every image but the last adds coinPerImage, and the last adds what is left. With 101 and
        // 3, the 34th image (index 33) adds 101 - 99 = 2, so the total added is exactly LevelCash.
        countText.text = (currentCoin + (coin < flyingCoins - 1 ? coinPerImage : LevelCash - coinPerImage * coin)).ToString();
    }

    protected virtual IEnumerator WaitForAnimationFinish()
    {
        yield return new WaitForSeconds(timePerCoin);
    }

    private IEnumerator CoinAnimationCoroutine()
    {
        yield break;
    }

    private IEnumerator MoneyCoroutine()
    {
        yield break;
    }
}

public class CoinCollectionCanvas : MonoBehaviour
{
    private Canvas canvas;
    [SerializeField] private VELMELIX.Entity.Ads.CoinAnimation3D coinAnimation;
    [SerializeField] private Camera screenSpaceCamera;

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }

    private void OnEnable()
    {
        // Reassigned on every enable, so the canvas renders through the configured camera each
        // time it is shown.
        canvas.worldCamera = screenSpaceCamera;
    }

    public void PlayCoinAnimation(int coinAmount)
    {
        coinAnimation.SetCoinAnimation(coinAmount, false);
    }
}

public class EndCanvas : MonoBehaviour
{
    public static EndCanvas instance;
    [SerializeField] private RectTransform coinImage;
    public static RectTransform CoinImage;
    [SerializeField] private TextMeshProUGUI bonusCashText;
    [SerializeField] private TextMeshProUGUI bonusButtonCashText;
    [SerializeField] private TextMeshProUGUI mainCashText;
    private int bonusAmount;
    [SerializeField] private GameObject rvReadyObjX3;
    [SerializeField] private GameObject loadingObjX3;
    [SerializeField] private GameObject rvReadyObjPlayAgain;
    [SerializeField] private GameObject loadingObjPlayAgain;
    [SerializeField] private GameObject bonusPanel;
    [SerializeField] private GameObject normalPanel;
    [SerializeField] private GameObject bonusNoThanksButton;
    [SerializeField] private GameObject bonusButton;
    [SerializeField] private GameObject bonusPlayAgainButton;
    [SerializeField] private VELMELIX.Entity.Ads.CoinAnimation3D ca3D;
    private bool fromReward = false;
    private bool playAgain = false;
    public static bool PlayedBonus = false;
    private bool rewardGiven = false;
    public bool gameResult;

    public void OpenCanvas(bool isBonus, bool winOrLose)
    {
        // gameResult is stored before activation. Activating runs OnEnable, which refreshes the
        // static handles and the cash text, and then SetPanel chooses the panel.
        gameResult = winOrLose;
        gameObject.SetActive(true);
        SetPanel(isBonus);
    }

    public void ClosePanels()
    {
        bonusPanel.SetActive(false);
        normalPanel.SetActive(false);
    }

    public void Init()
    {
        // Called from OnEnable rather than Awake, so the static handles point at this canvas
        // whenever it is shown.
        instance = this;
        CoinImage = coinImage;
    }

    private void OnEnable()
    {
        Init();
        SetCashText();
    }

    public void SetCashText()
    {
        mainCashText.text = GameData.Cash.ToString();
    }

    public void SetPanel(bool isBonus)
    {
        // Exactly one of the two panels is visible.
        bonusPanel.SetActive(isBonus);
        normalPanel.SetActive(!isBonus);
    }

    public void UpdateCash()
    {
        SetCashText();
    }
}

public abstract class EndingObjectHandler : MonoBehaviour
{
    [SerializeField] protected StandingObject[] objects;
    [SerializeField] protected KeyPanel keyPanel;
    [SerializeField] protected TextMeshProUGUI cashText;
    [SerializeField] protected VELMELIX.Entity.Ads.CoinAnimation3D ca3D;

    /// <summary>
    /// buttonClicked is the handshake between the button handlers and OpenNoThanks; fromReward
    /// tells a claimed reward apart from a plain decline.
    /// </summary>
    protected bool buttonClicked;
    protected int playerIndex;
    protected bool fromReward;
    protected TextMeshProUGUI cashToUseInAnimation;
    
    protected bool succesfull;

    protected abstract void StartLevelCoroutine();
    protected IEnumerator OpenNoThanks(GameObject obj)
    {
        // Cleared first so that a click left over from earlier does not end the wait at once.
        buttonClicked = false;

        obj.SetActive(true);
        // The wait ends on either NoThanksButton or a completed rewarded ad from ClaimButton.
        yield return new WaitUntil(() => buttonClicked == true);
        obj.SetActive(false);

        StartLevelCoroutine();
    }

    public abstract void SetTexts(bool succesfull, Dictionary<int, string> standings, int playerIndex);
    
    protected virtual void FillStandings(Dictionary<int, string> standings, int playerIndex)
    {
        StandingObject.Fill(objects, standings, playerIndex);
    }

    public void NoThanksButton()
    {
        buttonClicked = true;
    }

    public void ClaimButton()
    {
        // The ad callback sets both flags, releasing OpenNoThanks and marking the reward as
        // earned.
        IronSourceMediation.Instance.ShowRewardedAd(() => fromReward = buttonClicked = true);
    }

    protected IEnumerator LoadNewLevel()
    {
        // Cycles playerIndex through 0 to 3. For example, 1 becomes 2 and level 2 loads after four
        // seconds, while 3 wraps to 0 and nothing loads.
        if (playerIndex == 3)
        {
            playerIndex = 0;
        }
        else
        {
            playerIndex += 1;
        }

        if (playerIndex != 0)
        {
            yield return new WaitForSeconds(4f);
            LevelLoadingManager.Instance.LoadLevel(playerIndex);
        }
    }

    protected abstract void ToggleRVButton(bool available);

    public void UpdateCash ()
    {
        // Skips the update while no GameData instance exists, then reads the static cash value.
        if (GameData.Instance == null)
            return;

        cashText.text = GameData.Cash.ToString();
    }
}
