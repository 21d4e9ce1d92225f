/*
 * Shows the currency amount in a child TextMeshPro label. Both tween methods create paused tweens
 * targeted at the label, so they only run when other code plays them through that target.
 */
using DG.Tweening;
using VELMELIX.Controllers.Playables;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace VELMELIX.UI
{
    public class UICounter : MonoBehaviour
    {
        private TextMeshProUGUI counter;

        private void Start()
        {
            counter = GetComponentInChildren<TextMeshProUGUI>();
            // The label is set at start only when both the level-finished and
            // currency-change-finished keys exist. Otherwise the scene text stays.
            if (PlayerPrefs.HasKey("levelFinished") && PlayerPrefs.HasKey("currencyChangeFinished"))
                counter.text = $"{CurrencyController.Currency}";
            Assert.IsNotNull(counter, $"{nameof(counter)} is null");
        }

        /// <summary>
        /// This is a slower 2 s tween, compared with Done's 0.3 s tween that has a 0.05 s delay.
        /// </summary>
        public void DecreaseCounter() =>
            DG.Tweening.DOTween.To(() => counter.text,
                    arg0 => counter.text = arg0, $"{CurrencyController.Currency}", 2f)
                .Pause()
                .SetTarget(counter);

        //When RV finishes or scene starts
        public void Done()
        {
            DG.Tweening.DOTween.To(() => counter.text,
                    arg0 => counter.text = arg0, $"{CurrencyController.Currency}", 0.3f)
                .SetDelay(0.05f)
                .Pause()
                .SetTarget(counter);
        }
    }
}
