/*
 * Awake stores this as Instance. Hidetimer waits delay seconds of scaled time, raises
 * OnTimerFinished, then deactivates this GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

namespace VELMELIX
{
    public class UIBonusTimer : MonoBehaviour
    {
        public static UIBonusTimer Instance { get; private set; }

        public event Action OnTimerFinished;

        private void Awake()
        {
            Instance = this;
        }

        public void Hidetimer(float delay)
        {
            StartCoroutine(HideAfter(delay));
        }

        private IEnumerator HideAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            // Listeners run while the object is still active. If it is deactivated during the
            // wait, the coroutine stops and neither step happens.
            OnTimerFinished?.Invoke();
            gameObject.SetActive(false);
        }
    }
}
