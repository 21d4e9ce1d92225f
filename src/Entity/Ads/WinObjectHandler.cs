/*
 * Win-screen logic for the end panel. SetTexts shows the object only when ShowsFor accepts the
 * outcome, then fills the standings, the cash and the RV button and reveals the no-thanks button.
 * StartLevelCoroutine pays the coins and loads the next level.
 */
using System.Collections.Generic;
using UnityEngine;

public class WinObjectHandler : EndingObjectHandler
{
    [SerializeField] private GameObject noThanksButton;
    [SerializeField] private GameObject rvReadyObj;
    [SerializeField] private GameObject loadingObj;

    protected override void StartLevelCoroutine()
    {
        // The reward path triples the payout, e.g. LevelCash 50 gives 150.
        int cash = fromReward ? CoinAnimation.LevelCash * 3 : CoinAnimation.LevelCash;
        ca3D.SetCoinAnimation(cash, false);
        FindObjectOfType<CoinManager>().AddCoin(cash);
        StartCoroutine(LoadNewLevel());
    }

    public override void SetTexts(bool succesfull, Dictionary<int, string> standings, int playerIndex)
    {
        // Activation must come before StartCoroutine below, which fails on an inactive object.
        gameObject.SetActive(ShowsFor(succesfull));
        if (!gameObject.activeSelf)
        {
            return;
        }

        this.succesfull = succesfull;
        FillStandings(standings, playerIndex);
        UpdateCash();
        ToggleRVButton(IronSourceMediation.IsRewardAvailable());
        StartCoroutine(OpenNoThanks(noThanksButton));
    }

    protected virtual bool ShowsFor(bool succesfull) => succesfull;

    /// <summary>
    /// Shows the ready marker when a reward is available and the loading marker otherwise.
    /// </summary>
    protected override void ToggleRVButton(bool available)
    {
        rvReadyObj.SetActive(available);
        loadingObj.SetActive(!available);
    }
}
