/*
 * Shows a no-thanks button and raises OnNoThanks when it is pressed. With showAutomatic set, the
 * button appears RvHolderCalltime seconds after each enable. Disabling hides it again, ready for
 * the next delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINoThanksHolder : MonoBehaviour
{
    [SerializeField] private Button noThanksButton;
    public bool showAutomatic;
    public event System.Action OnNoThanks;
    private void Awake()
    {
        noThanksButton.onClick.AddListener(() => OnNoThanks?.Invoke());
    }
    private void OnEnable()
    {
        if (showAutomatic)
        {
            StartCoroutine(WaitForShow());
        }
    }

    IEnumerator WaitForShow()
    {
        yield return new WaitForSeconds(UIManager.instance.RvHolderCalltime);
        noThanksButton.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        noThanksButton.gameObject.SetActive(false);
    }
}
