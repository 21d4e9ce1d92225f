/*
 * Coin text that steps toward CurrencyController.Currency as flying coin images land.
 */
using TMPro;
using UnityEngine;
using VELMELIX.Controllers.Playables;

public class UICoinCounter : MonoBehaviour
{
    [SerializeField] private TMP_Text coinText;
    private int shown;

    public void Show(int coins) => coinText.text = (shown = coins).ToString();

    /// <summary>
    /// Each arrival closes an equal share of the gap, with integer division: with shown 0, a target
    /// of 90 and two images still flying, the new value is 0 + 90/3 = 30.
    /// </summary>
    public void CoinArrived() => Show(shown + (CurrencyController.Currency - shown) / (FindObjectsOfType<UICoinImage>().Length + 1));
}
