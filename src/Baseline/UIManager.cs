/*
 * Switches the game's UI canvases on and off as play moves between the start, shop, no-ads, game,
 * revive, end, pre-bonus, skin-progress and chest screens. Other code reaches it through the
 * static instance set in Awake. Some transitions swap one canvas for another, while others only
 * switch a canvas on and leave the rest as they were. ShowUI routes a level-end screen either into
 * the revive path or straight to the end canvas, and the revive path is skipped for infinite
 * levels. While enabled it records GroupEndPanel's currency-reward event in openStandings, and
 * Update lets shift and space step through levels.
 */
using SupersonicWisdomSDK;
using UnityEngine;
using Screen = VELMELIX.Entity.Environment.LevelEnd.Screen;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened UIManager.
    /// </summary>
    public static UIManager instance;
    [SerializeField] private GameObject startCanvas;
    [SerializeField] private GameObject gameCanvas;
    [SerializeField] private GameObject endCanvas;
    [SerializeField] private GameObject settingsCanvas;
    [SerializeField] private GameObject shopCanvas;
    
    [SerializeField] private GameObject noAdsCanvas;
    
    [SerializeField] private GameObject skinProgressCanvas;
    
    [SerializeField] private GameObject preBonusCanvas;
    
    [SerializeField] private GameObject chestCanvas;
    
    [SerializeField] private SwCrossPromo promoObject;
    
    [SerializeField] private GameObject reviveCanvas;
    
    [SerializeField] private GameObject interscFailHolder;
    
    /// <summary>
    /// Only exposed through RvHolderCalltime; this class does not read it.
    /// </summary>
    [SerializeField] private float rvHolderCalltime;
    
    /// <summary>
    /// Set to true by the GroupEndPanel.OnCurrencyRewardOpen handler and never reset in this class.
    /// </summary>
    public bool openStandings;

    public GameObject SkinProgressHolder => skinProgressCanvas;
    public GameObject InterscFailHolder => interscFailHolder;
    public float RvHolderCalltime => rvHolderCalltime;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown("left shift"))
        {
            // Clamped to 0..99, so at index 0 shift reloads level 0, and at 99 space reloads level
            // 99.
            LevelManager.instance.LoadLevel(Mathf.Clamp(LevelManager.instance.GetIndex() - 1, 0, 99), false);
        }
        if (Input.GetKeyDown("space"))
        {
            LevelManager.instance.LoadLevel(Mathf.Clamp(LevelManager.instance.GetIndex() + 1, 0, 99), false);
        }
    }

    public void TogglePromoObject(bool toggle)
    {
        promoObject.HidePromoObject();
    }

    public void SettingsCanvasToggle(bool open)
    {
        settingsCanvas.SetActive(open);
    }

    public void NoAdsToggle(bool open)
    {
        noAdsCanvas.SetActive(open);
    }

    public void ShopToStartCanvas()
    {
        startCanvas.SetActive(true);
        shopCanvas.SetActive(false);
    }

    public void StartToGameCanvas()
    {
        startCanvas.SetActive(false);
        gameCanvas.SetActive(true);
    }

    public void StartToShopCanvas()
    {
        shopCanvas.SetActive(true);
        startCanvas.SetActive(false);
    }

    public void GameToEndCanvas()
    {
        gameCanvas.SetActive(false);
        endCanvas.SetActive(true);
    }

    /// <summary>
    /// Both this method and EndToBonusCanvas open the pre-bonus canvas, and neither switches
    /// endCanvas off.
    /// </summary>
    public void EndToSkinUnlockCanvas()
    {
        preBonusCanvas.SetActive(true);
    }
    public void EndToBonusCanvas()
    {
        preBonusCanvas.SetActive(true);
    }

    public void BonusToSkinCanvas()
    {
        skinProgressCanvas.SetActive(true);
    }

    public void StartToNoAdsCanvas()
    {
        noAdsCanvas.SetActive(true);
        startCanvas.SetActive(false);
    }

    public void NoAdsToStartCanvas()
    {
        startCanvas.SetActive(true);
        noAdsCanvas.SetActive(false);
    }
    public void EndToChestCanvas()
    {
        chestCanvas.SetActive(true);
    }

    public void GameToReviveCanvas()
    {
        // Infinite levels get no revive step, so the game goes straight to the end canvas.
        if (LevelManager.instance.IsInfinite())
        {
            reviveCanvas.SetActive(false);
            GameToEndCanvas();
        }
        else
        {
            gameCanvas.SetActive(false);
            reviveCanvas.SetActive(true);
        }
    }

    public void ReviveToEndCanvas()
    {
        reviveCanvas.SetActive(false);
        // Declining a revive opens the pre-bonus canvas. gameCanvas stays off because
        // GameToReviveCanvas already hid it.
        EndToBonusCanvas();
    }

    public void ReviveToGameCanvas()
    {
        reviveCanvas.SetActive(false);
        gameCanvas.SetActive(true);
    }

    /// <summary>
    /// Any screen value other than Revive hides the revive canvas in case it is open, then shows
    /// the end canvas.
    /// </summary>
    public void ShowUI(Screen screen)
    {
        if (screen == Screen.Revive)
            GameToReviveCanvas();
        else
        {
            reviveCanvas.SetActive(false);
            GameToEndCanvas();
        }
    }

    public void UIGroup(Screen screen) => ShowUI(screen);
    
    private void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable stops the static event from calling a
        // disabled or destroyed manager.
        GroupEndPanel.OnCurrencyRewardOpen += OpenStandings;
    }

    private void OnDisable()
    {
        GroupEndPanel.OnCurrencyRewardOpen -= OpenStandings;
    }

    private void OpenStandings()
    {
        openStandings = true;
    }
}
