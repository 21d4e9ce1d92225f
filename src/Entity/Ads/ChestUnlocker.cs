/*
 * Trigger pickup that reacts only to the first Player-tagged contact after Init: it plays a star
 * effect, glides toward that collider, disables itself and raises OnKeyTook.
 */
namespace VELMELIX.Entity.Ads
{
using System.Collections;
using UnityEngine;

public class ChestUnlocker : MonoBehaviour, IChestUnlocker
{
    public event System.Action OnKeyTook;
    
    private bool activated;
    private Transform target;

    [SerializeField]
    private ParticleSystem stars;

    public void Init()
    {
        activated = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // The activated flag makes every later trigger do nothing until Init clears it.
        if (activated || !other.CompareTag("Player")) return;
        activated = true;
        target = other.transform;
        stars.Play();
        StartCoroutine(KeyMovementCoroutine());
        OnKeyTook?.Invoke();
    }

    private IEnumerator KeyMovementCoroutine()
    {
        // t grows by twice the frame time, so the loop lasts about half a second; lerping from the
        // current position by a rising t makes the motion speed up.
        for (float t = 0; t < 1; t += Time.deltaTime * 2)
        {
            transform.position = Vector3.Lerp(transform.position, target.position, t);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
}
