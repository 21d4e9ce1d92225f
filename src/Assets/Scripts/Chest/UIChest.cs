/*
 * A single clickable chest that opens once, takes its reward from ChestManager when pressed, and
 * shows it after a short shake.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChest : MonoBehaviour
{
    [SerializeField] private Animator animator;
    private bool isOpen;
    [SerializeField] private ChestManager chestManager;
    [SerializeField] private UIChestReward chestReward;
    
    public void OnButtonPressed()
    {
        // isOpen makes each chest open only once, and CanOpen blocks presses when no keys are
        // left.
        if(isOpen || !chestManager.CanOpen()) return;
        isOpen = true;

        var reward = chestManager.ChestOpened();
        animator.SetTrigger("Shake");
        StartCoroutine(ShowReward(reward));
    }

    private IEnumerator ShowReward(Reward reward)
    {
        yield return new WaitForSeconds(0.3f);
        animator.SetTrigger("Open");
        chestReward.gameObject.SetActive(true);
        chestReward.SetReward(reward);
        // The key is spent only after the 0.3 s delay, once the reward is shown.
        chestManager.NextState();
    }
}
