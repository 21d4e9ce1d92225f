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
    }

    public void UpdateLevelNumbers(bool levelEnd)
    {
    }
}
