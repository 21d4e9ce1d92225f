/*
 * Shows a countdown in counterText, then hides itself.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace VELMELIX.UI
{
    public class MidCounterController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI counterText;
        [SerializeField] private int from = 3;

        /// <summary>
        /// StartCoroutine fails on an inactive object, so the counter must be active when this is
        /// called.
        /// </summary>
        public void StartCounter()
        {
            StartCoroutine(Count());
        }

        private IEnumerator Count()
        {
            // With from 3 it shows 3, 2, 1 one second apart; with from 0 or less it hides at once.
            for (var i = from; i > 0; i--)
            {
                counterText.text = i.ToString();
                yield return new WaitForSeconds(1f);
            }

            gameObject.SetActive(false);
        }
    }
}
