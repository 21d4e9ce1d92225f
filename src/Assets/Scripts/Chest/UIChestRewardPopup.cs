/*
 * Small popup that shows the won reward's icon and grows into view.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIChestRewardPopup : MonoBehaviour
{
    [SerializeField] private Image collectableImage;
    [SerializeField] private Transform rewardHolder;
    
    public void SetRewardIcon(Sprite rewardIcon)
    {
        collectableImage.sprite = rewardIcon;
    }

    public void AnimatePopup()
    {
        // Reset to zero so each call animates from nothing up to full size over 0.3 s.
        rewardHolder.localScale = Vector3.zero;
        rewardHolder.LeanScale(Vector3.one, .3f);
    }
}
