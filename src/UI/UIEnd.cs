using System.Collections;
using System.Collections.Generic;
using VELMELIX.Entity.Ads;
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
		public void SetTexts(bool succesfull, Dictionary<int, string> standings, int playerIndex)
		{
		}
		public void FillStandings(Dictionary<int, string> standings, int playerIndex)
		{
		}
		private IEnumerator OpenNoThanks(GameObject obj)
		{
			return null;
		}
		public void SetCashText()
		{
		}

		public void WinClaimButton()
		{
		}

		private void ResetWinClaims()
		{
		}

		private void WinRewardGiven()
		{
		}
		public void LoseClaimButton()
		{
		}

		private void ResetLoseClaims()
		{
		}

		private void LoseRewardGiven()
		{
		}


		public void LoseSkipButton()
		{
		}

		private void SkipLevel()
		{
		}

		public void WinNoThanksButton()
		{
		}

		public void LoseNoThanksButton()
		{
		}

		public void UpdateCash()
		{
		}
		private void StartLevelCoroutine()
		{
		}
		private IEnumerator WaitForSwitchPanel()
		{
			return null;
		}
		public void LoadLevel()
		{
		}
		private IEnumerator LoadNewLevel()
		{
			return null;
		}
		private void ToggleRVButton(bool available)
		{
		}
	}
}
