/*
 * Drives the level-group display: two images taken from UnlockManager, plus rows of number markers
 * and progress segments that turn green for levels played in the current group. It refreshes on
 * Start and on every WinLoseController.OnLevelFinish. At level end it counts the finished level as
 * played, and it swaps the images only after a win.
 */
using VELMELIX.Controllers.Playables;
using VELMELIX.Controllers.UI;
using UnityEngine;
using UnityEngine.UI;

public class LevelImageHandler : MonoBehaviour
{
    [SerializeField] private Image leftImage;
    [SerializeField] private Image rightImage;
    [SerializeField] private LevelGroupNumber[] levelGroupNumbers;
    [SerializeField] private LevelProgressBar[] levelProgressBars;
    
    private void Start()
    {
        UpdateItems();
    }

    private void OnEnable()
    {
        WinLoseController.OnLevelFinish += WinLoseControllerOnOnLevelFinish;
    }

    private void OnDisable()
    {
        WinLoseController.OnLevelFinish -= WinLoseControllerOnOnLevelFinish;
    }

    private void WinLoseControllerOnOnLevelFinish(bool isSuccesful)
    {
        UpdateProgressBars(true);
        UpdateLevelNumbers(true);

        if (!isSuccesful) return;

        UpdateItems();
    }

    private void UpdateItems()
    {
        leftImage.sprite = UnlockManager.instance.ReturnImage(true);
        rightImage.sprite = UnlockManager.instance.ReturnImage(false);
    }

    public void UpdateProgressBars(bool levelEnd)
    {
        for (int i = 0; i < levelProgressBars.Length; i++)
            levelProgressBars[i].SetImage(i < PlayedInGroup(levelEnd) - 1);
    }

    public void UpdateLevelNumbers(bool levelEnd)
    {
        for (int i = 0; i < levelGroupNumbers.Length; i++)
            levelGroupNumbers[i].SetImage(i < PlayedInGroup(levelEnd));
    }

    /// <summary>
    /// With 5 group numbers at Level 7 and levelEnd true, (7-1)%5+1 = 2: numbers 0 and 1 turn green
    /// and only bar 0 does.
    /// </summary>
    private int PlayedInGroup(bool levelEnd) => (LevelController.Level - 1) % levelGroupNumbers.Length + (levelEnd ? 1 : 0);
}
