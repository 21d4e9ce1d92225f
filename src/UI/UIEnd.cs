/*
 * Drives the end-of-level panel. SetTexts shows the win or fail banner, the standings and the
 * cash, and offers rewarded-ad buttons. Every ad reward and every no-thanks button ends by setting
 * buttonClicked, which releases the OpenNoThanks coroutine. It then plays the coin animation and
 * adds LevelCash to the coins. After two seconds it opens the chest canvas, loads the next level,
 * or restarts. Ad button visuals follow IronSource rewarded-video availability while the panel is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using VELMELIX.Entity.Ads;
using VELMELIX.Controllers.Playables;
using VELMELIX.Core;
using VELMELIX.Save;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace VELMELIX.UI
{
	public class UIEnd : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI endText;
		[SerializeField]
		private TextMeshProUGUI wowText;
		[SerializeField]
		private TextMeshProUGUI levelText;
		[SerializeField]
		private StandingObject[] objects;
		[SerializeField]
		private KeyPanel keyPanel;
		[SerializeField]
		private CanvasGroup victoryBanner;
		[SerializeField]
		private CanvasGroup failBanner;
		[SerializeField]
		private TextMeshProUGUI failBannerText;
		[SerializeField]
		private TextMeshProUGUI victoryBannerText;
		[Header("Big")]
		[SerializeField]
		private Image rotatingSun;
		[SerializeField]
		private Color winColor;
		[SerializeField]
		private Color failColor;

		[Header("WinPanel")]
		[SerializeField]
		private GameObject winCollectButton;
		[SerializeField]
		private GameObject winNoThanksButton;
		[SerializeField]
		private TextMeshProUGUI winCollectText;
		[SerializeField]
		private GameObject rvReadyObjWin;
		[SerializeField]
		private GameObject loadingObjWin;

		[Header("LosePanel")]
		[SerializeField]
		private GameObject loseCollectButton;
		[SerializeField]
		private GameObject loseSkipButton;
		[SerializeField]
		private GameObject loseNoThanksButton;
		[SerializeField]
		private TextMeshProUGUI loseCollectText;
		[SerializeField]
		private GameObject rvReadyObjLoseCollect;
		[SerializeField]
		private GameObject loadingObjLoseCollect;
		[SerializeField]
		private GameObject rvReadyObjLoseSkip;
		[SerializeField]
		private GameObject loadingObjLoseSkip;

		private bool succesfull;

		[Header("Progress SHop")]
		[SerializeField]
		private TextMeshProUGUI cashText;
		private TextMeshProUGUI cashToUseInAnimation;

		private bool fromReward;

		[SerializeField]
		private CoinAnimation ca;

		private int playerIndex = 0;
		[SerializeField]
		private CoinAnimation3D ca3D;

		private bool buttonClicked;

		private void OnEnable()
		{
			IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent += ToggleRVButton;
		}

		private void OnDisable()
		{
			IronSourceEvents.Instance.RewardedVideoOnAvailabilityChangedEvent -= ToggleRVButton;
		}

		public void SetTexts(bool succesfull, Dictionary<int, string> standings, int playerIndex)
		{
			// Activated first, since Unity can only start the coroutine below on an active object.
			gameObject.SetActive(true);
			this.succesfull = succesfull;
			victoryBanner.alpha = succesfull ? 1f : 0f;
			failBanner.alpha = succesfull ? 0f : 1f;
			// A chained assignment gives both levelText and the shown banner's text "LEVEL n".
			levelText.text = (succesfull ? victoryBannerText : failBannerText).text = $"LEVEL {LevelController.Level}";
			endText.text = succesfull ? "COMPLETED" : "FAILED";
			rotatingSun.color = succesfull ? winColor : failColor;
			FillStandings(standings, playerIndex);
			SetCashText();
			winCollectButton.SetActive(succesfull);
			loseCollectButton.SetActive(!succesfull);
			loseSkipButton.SetActive(!succesfull);
			// Shows the tripled amount, so a LevelCash of 50 displays "+150", which matches what
			// the reward callbacks apply.
			winCollectText.text = loseCollectText.text = $"+{CoinAnimation.LevelCash * 3}";
			// Sets the initial ready or loading state directly rather than waiting for an
			// availability event.
			ToggleRVButton(IronSourceMediation.IsRewardAvailable());
			StartCoroutine(OpenNoThanks(succesfull ? winNoThanksButton : loseNoThanksButton));
		}
		public void FillStandings(Dictionary<int, string> standings, int playerIndex)
		{
			StandingObject.Fill(objects, standings, playerIndex);
		}
		private IEnumerator OpenNoThanks(GameObject obj)
		{
			// Reset on each showing so a click from an earlier showing cannot skip the wait.
			buttonClicked = false;
			obj.SetActive(true);
			yield return new WaitUntil(() => buttonClicked);
			obj.SetActive(false);
			StartLevelCoroutine();
		}
		public void SetCashText()
		{
			cashText.text = CurrencyController.Currency.ToString();
		}

		public void WinClaimButton()
		{
			IronSourceMediation.Instance.ShowRewardedAd(WinRewardGiven);
		}

		private void ResetWinClaims()
		{
			winCollectButton.SetActive(false);
		}

		private void WinRewardGiven()
		{
			// A LevelCash of 50 becomes 150 before StartLevelCoroutine adds it to the coins.
			CoinAnimation.LevelCash *= 3;
			WinNoThanksButton();
		}
		public void LoseClaimButton()
		{
			IronSourceMediation.Instance.ShowRewardedAd(LoseRewardGiven);
		}

		private void ResetLoseClaims()
		{
			loseCollectButton.SetActive(false);
			loseSkipButton.SetActive(false);
		}

		private void LoseRewardGiven()
		{
			CoinAnimation.LevelCash *= 3;
			LoseNoThanksButton();
		}


		public void LoseSkipButton()
		{
			IronSourceMediation.Instance.ShowRewardedAd(SkipLevel);
		}

		private void SkipLevel()
		{
			// Marks the level as won, so the chest check treats it as a win and LoadNewLevel
			// advances instead of restarting.
			succesfull = true;
			LoseNoThanksButton();
		}

		public void WinNoThanksButton()
		{
			ResetWinClaims();
			buttonClicked = true;
		}

		public void LoseNoThanksButton()
		{
			ResetLoseClaims();
			buttonClicked = true;
		}

		public void UpdateCash()
		{
			SetCashText();
		}
		private void StartLevelCoroutine()
		{
			if (ca)
				ca.PlayAnimationWithParam(cashText, false);
			// Adds the possibly tripled LevelCash here, before LoadNewLevel resets it to zero.
			FindObjectOfType<CoinManager>().AddCoin(CoinAnimation.LevelCash);
			StartCoroutine(WaitForSwitchPanel());
		}
		private IEnumerator WaitForSwitchPanel()
		{
			yield return new WaitForSeconds(2f);
			// Opens the chest canvas only on a win when the saved key-level index equals the
			// current level; otherwise it loads directly.
			if (succesfull && SaveSystem.LastKeyTookLevelIndex == SaveSystem.Level)
			{
				UIManager.instance.EndToChestCanvas();
				yield return null;
				FindObjectOfType<ChestManager>().AddExtraKeys();
			}
			else
				LoadLevel();
		}
		public void LoadLevel()
		{
			StartCoroutine(LoadNewLevel());
		}
		private IEnumerator LoadNewLevel()
		{
			// Cleared before leaving so the next level's cash count starts at zero.
			CoinAnimation.LevelCash = 0;
			yield return null;
			if (succesfull)
				GameManager.LoadNextScene();
			else
				GameManager.Restart();
		}
		private void ToggleRVButton(bool available)
		{
			// Each of the three ad buttons shows its ready object when an ad is available and its
			// loading object otherwise.
			rvReadyObjWin.SetActive(available);
			loadingObjWin.SetActive(!available);
			rvReadyObjLoseCollect.SetActive(available);
			loadingObjLoseCollect.SetActive(!available);
			rvReadyObjLoseSkip.SetActive(available);
			loadingObjLoseSkip.SetActive(!available);
		}
	}
}
