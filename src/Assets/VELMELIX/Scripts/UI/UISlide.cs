/*
 * Slides its transform between two local positions with DOTween over duration seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace VELMELIX.UI
{
    public class UISlide : MonoBehaviour
    {
        [SerializeField] private Vector3 inPosition;
        [SerializeField] private Vector3 outPosition;
        [SerializeField] private float duration = 0.5f;

        public void In()
        {
            transform.DOLocalMove(inPosition, duration);
        }

        public void Out()
        {
            transform.DOLocalMove(outPosition, duration);
        }
    }
}
