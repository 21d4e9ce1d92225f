/*
 * Makes this UI element pulse. After waitForPumpSeconds, it starts an endless yoyo scale tween to
 * pumpScale on unscaled time, so the pulse continues while the game is paused. Disabling stops
 * both the pending wait and any running tween.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UIPump : MonoBehaviour
{
    [SerializeField] private float waitForPumpSeconds;
    [SerializeField] private float pumpScale;
    [SerializeField] private float pumpDuration;
    [SerializeField] private int vibrato;
    [SerializeField] private int elasticity;
    private Coroutine pumpCoroutine;
    private Tween pumpTween;
    void OnEnable()
    {
        pumpCoroutine = StartCoroutine(Pump());
    }

    void OnDisable()
    {
        StopCoroutine(pumpCoroutine);
        pumpTween?.Kill();
    }

    IEnumerator Pump()
    {
        yield return new WaitForSeconds(waitForPumpSeconds);
        pumpTween = transform.DOScale(pumpScale,pumpDuration).SetLoops(-1,LoopType.Yoyo).
        SetUpdate(true);
    }

    public void SetWaitForPumpSeconds(float waitForPumpSeconds)
    {
        this.waitForPumpSeconds = waitForPumpSeconds;
    }

    /// <summary>
    /// Cancels only the pending start; a tween that is already looping keeps running until
    /// OnDisable kills it.
    /// </summary>
    public void StopCoroutine()
    {
        StopCoroutine(pumpCoroutine);
    }
}
