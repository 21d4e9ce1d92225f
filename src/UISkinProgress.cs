/*
 * Runs the end-of-level skin progress panel, where one skin from ShopTabHolder's skinList is shown
 * as a silhouette filling toward a goal. Start reads the saved list position, and AssignProgress
 * shows the skin at that position modulo the tab count. An earned ad reward calls ProgressSkin,
 * which adds a random 5 to 20 percent, animates the text and fill, and saves the result. Reaching
 * the goal puts the button into claim mode, and ClaimSkin then unlocks the skin.
 * nextConditionCheck records whether the last step stayed below the goal, and NextLevel and
 * NextLevelInterior branch on it.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UISkinProgress : MonoBehaviour
{
    private int currentSkinIndex;
    private int currentIndexOnList;
    [SerializeField] private Image silhoutte;
    [SerializeField] private Image realImage;
    [SerializeField] private TextMeshProUGUI progressText;
    [SerializeField] private int progressPerLevel;
    private int skinProgression;
    private SkinObject skin;
    private int lastUnclaimedIndex;
    [SerializeField] private UISkinProgressButton skinProgressButton;
    [SerializeField] private TextMeshProUGUI rewardText;
    private int skinIndex;
    [SerializeField] private TextMeshProUGUI noThanksText;
    [SerializeField] private Canvas skinCanvas;
    [SerializeField] private GameObject rvReadyObj;
    [SerializeField] private GameObject loadingObj;

    void Start()
    {
        lastUnclaimedIndex = PlayerPrefs.GetInt("LastUnclaimed", 0);
        skinIndex = lastUnclaimedIndex - 1;
        // The saved list position decides which skin AssignProgress shows; AssignProgress,
        // ProgressSkin, SetNewSkinIndex and NextLevel each write it back.
        currentIndexOnList = PlayerPrefs.GetInt("IndexOnList", 0);
        {
            lastUnclaimedIndex =
            (PlayerPrefs.GetInt("AddedSkinIndexes",
                    0) +
                PlayerPrefs.GetInt("AddedShopIndexes",
                    0) +
                PlayerPrefs.GetInt("AddedVisualIndexes",
                    0) - 1) %
            ShopTabHolder.Instance.GetTabCount();
        }
        AssignProgress();
    }

    private void OnEnable()
    {
        SkinRVAdsManager.Instance.skinRvStatusUpdatedEvent += ToggleRVButton;
        AdManager.Instance.RewardHasEarned.AddListener(ProgressSkin);
        // Only a ready state is applied here; when no ad is ready, the two objects keep their
        // current state until skinRvStatusUpdatedEvent fires.
        if (SkinRVAdsManager.Instance.IsReady)
        ToggleRVButton(SkinRVAdsManager.Instance.IsReady);
    }

    private void OnDisable()
    {
        SkinRVAdsManager.Instance.skinRvStatusUpdatedEvent -= ToggleRVButton;
        AdManager.Instance.RewardHasEarned.RemoveListener(ProgressSkin);
    }

    private void ToggleRVButton(bool available)
    {
        if (available)
        {
            loadingObj.SetActive(false);
            rvReadyObj.SetActive(true);
        }
        else
        {
            loadingObj.SetActive(true);
            rvReadyObj.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the text from skinProgression toward newProgress in about 40 steps of 0.0375 s of
    /// real time, so it also runs while paused. After a 0.375 s pause, it writes the exact value
    /// and stores it as skinProgression.
    /// </summary>
    private IEnumerator TextAnimation(int newProgress)
    {
        float textChangeTime = 0;
        for (float i = 0; i < 1; i += .025f)
        {
            yield return new WaitForSecondsRealtime(.0375f);
            progressText.text =
                "" + (int)Mathf.Lerp(skinProgression, newProgress, i);
            textChangeTime += .0375f;
            skinProgressButton.isAdd20 = false;
        }
        yield return new WaitForSecondsRealtime(.375f);
        progressText.text = "" + newProgress;
        skinProgression = newProgress;
        realImage.fillAmount = skin.SkinDropProgress.x;
        skinProgressButton.isAdd20 = true;
        skinProgressButton.isClaim = false;
    }

    public void ProgressSkin()
    {
        // Picks 5, 10, 15 or 20 with equal chance, since the integer Random.Range excludes its
        // upper bound.
        progressPerLevel = new[] { 5, 10, 15, 20 }[Random.Range(0, new[] { 5, 10, 15, 20 }.Length)];
        // SkinDropProgress.x is the current fraction and .y the goal; both are scaled by 100 here.
        // For example, 0.5 and a roll of 15 give 65, which is below a goal of 1.0 (100), so the
        // first branch runs.
        int roundedProgress = (int)((skin.SkinDropProgress.x * 100) + progressPerLevel);


        if (roundedProgress < skin.SkinDropProgress.y * 100)
        {
            StartCoroutine(TextAnimation((int)((skin.SkinDropProgress.x * 100) + progressPerLevel)));
            skin.SkinDropProgress.x += progressPerLevel * .01f;
            DOTween.To(() => realImage.fillAmount, x => realImage.fillAmount = x,
                Mathf.Clamp(skin.SkinDropProgress.x, 0, skin.SkinDropProgress.y), .75f).
                SetDelay(ShopTabHolder.Instance.GetTabCount());
            nextConditionCheck = true;
        }
        else
        {
            realImage.fillAmount = skin.SkinDropProgress.y;

            StartCoroutine(TextAnimation((int)((skin.SkinDropProgress.y * 100))));
            skin.SkinDropProgress.x = skin.SkinDropProgress.y;
            skinProgressButton.isAdd20 = false;
            silhoutte.enabled = false;
            skinProgressButton.isClaim = true;
            // Advancing the saved position makes a later Start show the following list entry.
            PlayerPrefs.SetInt("IndexOnList", currentIndexOnList + 1);
            nextConditionCheck = false;
        }
        // Progress is saved as a fraction under the skin's name, whichever branch ran.
        PlayerPrefs.SetFloat(skin.SkinName, skin.SkinDropProgress.x);
        MMVibrationManager.Haptic(HapticTypes.LightImpact);
    }

    /// <summary>
    /// Moves to the next unclaimed skin, or hides the panel when SkinPanelManager reports full.
    /// With 4 tabs, position 1 and skin 2 already claimed, the index goes to 2, then skips to 3,
    /// and currentIndexOnList ends at 3.
    /// </summary>
    public void SetNewSkinIndex()
    {
        if (SkinPanelManager.Instance.isFull)
        {
            UIManager.instance.SkinProgressHolder.SetActive(false);
        }
        else
        {
            currentSkinIndex = (currentIndexOnList + 1) % ShopTabHolder.Instance.GetTabCount();
            currentIndexOnList += 1;
            while (PlayerPrefs.GetInt("SkinIndex" + currentSkinIndex.ToString(), 0) == 1)
            {
                currentSkinIndex++;
                // Adding the tab count keeps the value non-negative before the modulo on the next
                // line.
                currentSkinIndex += ShopTabHolder.Instance.GetTabCount();
                currentSkinIndex = (currentSkinIndex %
                ShopTabHolder.Instance.GetTabCount());
                currentIndexOnList++;
            }
            PlayerPrefs.SetInt("IndexOnList", currentIndexOnList + 1);

            // AssignProgress recomputes the skin from currentIndexOnList, which matches the index
            // found above, and saves the position again.
            AssignProgress();
            skinProgressButton.isAdd20 = true;
            nextConditionCheck = false;

        }
    }

    public void ClaimSkin()
    {
        UnlockManager.instance.ClaimSkin(skin);
        // Marks the shown skin as owned under the SkinIndex key that SetNewSkinIndex checks in
        // order to skip claimed skins.
        PlayerPrefs.SetInt("SkinIndex" + currentSkinIndex, 1);
    }

    private void AssignProgress()
    {
        // Wraps the list position onto the tabs; with 4 tabs, position 6 shows skin 2.
        currentSkinIndex = (currentIndexOnList % ShopTabHolder.Instance.GetTabCount());
        PlayerPrefs.SetInt("LastUnclaimed", currentSkinIndex);

        PlayerPrefs.SetInt("IndexOnList", currentIndexOnList);
        print("current" + currentSkinIndex);
        print("NEW" + ShopTabHolder.Instance.skinList[currentSkinIndex].SkinName);
        silhoutte.sprite = ShopTabHolder.Instance.skinList[currentSkinIndex].SkinSprite;
        silhoutte.enabled = true;
        realImage.sprite = ShopTabHolder.Instance.skinList[currentSkinIndex].SkinSprite;
        rewardText.text = "Collect\n" + ShopTabHolder.Instance.skinList[currentSkinIndex].SkinName;

        skin = ShopTabHolder.Instance.skinList[currentSkinIndex];
        skinProgression = (int)(skin.SkinDropProgress.x * 100);
        // If progress is already at the goal, the panel opens in claim mode; otherwise the button
        // offers more progress.
        if (skinProgression == (skin.SkinDropProgress.y * 100))
        {
            realImage.fillAmount = skin.SkinDropProgress.y;
            progressText.text = "" + ((int)(skin.SkinDropProgress.y * 100));
            skinProgressButton.isAdd20 = false;
            skinProgressButton.isClaim = true;
        }
        else
        {
            realImage.fillAmount = skin.SkinDropProgress.x;
            progressText.text = skinProgression.ToString();
            skinProgressButton.isAdd20 = true;
            nextConditionCheck = false;

        }
    }

    /// <summary>
    /// Hides the skin canvas while the fail holder is showing. If the last step stayed below the
    /// goal, the position advances, the panel closes and a successful hold-try event is logged;
    /// otherwise an unsuccessful one is logged. The position is saved in both cases.
    /// </summary>
    public void NextLevel()
    {
        skinCanvas.enabled = !UIManager.instance.InterscFailHolder.activeInHierarchy;

        if (nextConditionCheck)
        {
            currentIndexOnList += 1;

            UIManager.instance.SkinProgressHolder.SetActive(false);
            MyFirebaseManager.Instance.LogSkinHoldTryEvent(TalvoRa.SDK.AnalyticsTwo.SHOT.Stage_Successful);

        }
        else
        {
            MyFirebaseManager.Instance.LogSkinHoldTryEvent(TalvoRa.SDK.AnalyticsTwo.SHOT.Stage_Unsuccessful);
        }
        PlayerPrefs.SetInt("IndexOnList", currentIndexOnList);
    }

    private void SkinProgressNoThanks()
    {
        StopCoroutine(LoadNewLevel(false, 0));
        PlayerPrefs.SetInt("IndexOnList", currentIndexOnList + 1);
        UIManager.instance.SkinProgressHolder.SetActive(false);
    }

    public void NextLevelInterior()
    {
        // Waits 2 s when the last step stayed below the goal, and otherwise loads immediately.
        StartCoroutine(LoadNewLevel(nextConditionCheck,
        nextConditionCheck ? 2f : 0));

    }

    /// <summary>
    /// Loads skin scene 1 and, on success, spawns the skin's holder object 0.1 s later.
    /// </summary>
    IEnumerator LoadNewLevel(bool isSuccesfull, float time)
    {
        yield return new WaitForSeconds(time);
        SceneLoadManager.LoadSkinSceneDirect(1);
        if (isSuccesfull)
        {
            yield return new WaitForSeconds(.1f);
            Instantiate(skin.SkinHolderObj);
        }
    }

    /// <summary>
    /// ProgressSkin sets this true only while progress stays below the goal; every other path that
    /// touches it sets it false.
    /// </summary>
    bool nextConditionCheck = false;


}
