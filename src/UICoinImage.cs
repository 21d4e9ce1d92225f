/*
 * Coin image that tweens to its target from Start; on arrival it notifies a UICoinCounter on the
 * target, if there is one, and destroys itself.
 */
using DG.Tweening;
using UnityEngine;

public class UICoinImage : MonoBehaviour
{
    public Transform target;
    private float time = 0.5f;

    private void Start() => transform.DOMove(target.position, time).OnComplete(Arrive);

    public void ManualTimeInit(float time) => this.time = time;

    private void Arrive()
    {
        // Deactivated first so that FindObjectsOfType in CoinArrived no longer counts this image.
        gameObject.SetActive(false);
        if (target.TryGetComponent(out UICoinCounter counter))
            counter.CoinArrived();
        Destroy(gameObject);
    }
}
