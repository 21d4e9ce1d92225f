using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class BonusLevelEnd : MonoBehaviour
{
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
    public static bool PlayedBonus = false;
    private bool playAgain = false;
    private bool rewardGiven = false;

    private void Awake()
    {
    }

    private IEnumerator BonusNoThanksCoroutine()
    {
        yield break;
    }

    public void SetBonusCashText(int amount)
    {
    }

    public void BonusRVButton()
    {
    }

    public void PlayAgainButton()
    {
    }

    private void RewardedClosed()
    {
    }

    private void PlayAgainRewardGiven()
    {
    }

    private void BonusRewardGiven()
    {
    }

    public void BonusNoThanksButton()
    {
    }

    private void OnDisable()
    {
    }

    private void ToggleRVButton(bool available)
    {
    }

    public void SetCashText()
    {
    }

    private void StartLevelCoroutine()
    {
    }

    private IEnumerator WaitForSwitchPanel()
    {
        yield break;
    }

    public void UpdateCash()
    {
    }
}

public class CoinAnimation : MonoBehaviour
{
    [SerializeField] private VELMELIX.UI.UIEnd uiEnd;

    [SerializeField] private Transform[] coins;
    [SerializeField] protected Transform target;
    [SerializeField] private Transform standingsParent;
    [SerializeField] private UICoinImage coinImagePrefab;

    [SerializeField] protected int animatedCoinAmount = 50;
    [SerializeField] protected float timePerCoin = 0.2f;
    protected int currentCoin;
    protected int flyingCoins;
    protected float moveToPivotTimeTotal;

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
    }

    public void AnimationEndEvent()
    {
    }

    private IEnumerator AnimateCoins(TextMeshProUGUI origin)
    {
        yield break;
    }

    protected virtual int GetLastCoinImage(int coinPerImage)
    {
        return 0;
    }

    protected virtual int GetCoinPerImage()
    {
        return 0;
    }

    protected virtual void OnSingleCoinArrived(int coin)
    {
    }

    protected virtual IEnumerator WaitForAnimationFinish()
    {
        yield break;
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
    }

    private void OnEnable()
    {
    }

    public void PlayCoinAnimation(int coinAmount)
    {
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
    }

    public void ClosePanels()
    {
    }

    public void Init()
    {
    }

    private void OnEnable()
    {
    }

    public void SetCashText()
    {
    }

    public void SetPanel(bool isBonus)
    {
    }

    public void UpdateCash()
    {
    }
}

public abstract class EndingObjectHandler : MonoBehaviour
{
    [SerializeField] protected StandingObject[] objects;
    [SerializeField] protected KeyPanel keyPanel;
    [SerializeField] protected TextMeshProUGUI cashText;
    [SerializeField] protected VELMELIX.Entity.Ads.CoinAnimation3D ca3D;

    protected bool buttonClicked;
    protected int playerIndex;
    protected bool fromReward;
    protected TextMeshProUGUI cashToUseInAnimation;
    
    protected bool succesfull;

    protected abstract void StartLevelCoroutine();
    protected IEnumerator OpenNoThanks(GameObject obj)
    {
        buttonClicked = false;

        obj.SetActive(true);
        yield return new WaitUntil(() => buttonClicked == true);
        obj.SetActive(false);

        StartLevelCoroutine();
    }

    public abstract void SetTexts(bool succesfull, Dictionary<int, string> standings, int playerIndex);
    
    protected virtual void FillStandings(Dictionary<int, string> standings, int playerIndex)
    {

    }

    protected IEnumerator LoadNewLevel()
    {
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
        if (GameData.Instance == null)
            return;

        cashText.text = GameData.Cash.ToString();
    }
}
