/*
 * Routes presses of the skin progress button. In claim mode it asks the parent UISkinProgress to
 * claim the skin; otherwise it shows a skin rewarded ad. isAdd20 is set by other code but not read
 * here.
 */
using TMPro;
using UnityEngine;

public class UISkinProgressButton : MonoBehaviour
{
    public bool isAdd20;
    public bool isClaim;
    [SerializeField] private SkinProgressAdManager skinProgressAdManager;
    [SerializeField] private TextMeshProUGUI tmpText;
    public void SetClaim()
    {
        isAdd20 = false;
        isClaim = true;
    }

    public void OnButtonPressed()
    {
        if (isClaim)
        {
            GetComponentInParent<UISkinProgress>().ClaimSkin();
            return;
        }
        SkinRVAdsManager.Instance.ShowSkinRvAd();
    }
}
