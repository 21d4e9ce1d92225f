namespace VELMELIX.Entity.Ads
{
using System.Collections;
using UnityEngine;

public class ChestUnlocker : MonoBehaviour, IChestUnlocker
{
    public event System.Action OnKeyTook;
    
    private bool activated;

    [SerializeField]
    private ParticleSystem stars;

    public void Init()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private IEnumerator KeyMovementCoroutine()
    {
        return null;
    }
}
}
