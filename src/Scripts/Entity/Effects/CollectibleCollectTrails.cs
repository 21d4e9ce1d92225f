/*
 * Used as a collect effect, this fades a trail renderer in and out with DOTween and lets its
 * material colour be set.
 */
using DG.Tweening;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Entity.Effects
{
    public class CollectibleCollectTrails :EffectBase,IColorChanger
    {
        private TrailRenderer _renderer;
        private void Awake()
        {
            _renderer = GetComponent<TrailRenderer>();
        }

        public override void Play()
        {
            _renderer.enabled = true;
            _renderer.DOFade(1, 0.5f);
        }

        public override void Stop()
        {
            // The renderer is disabled only when the one-second fade completes, so the trail fades
            // out instead of vanishing.
            _renderer.DOFade(0, 1f).OnComplete(() => _renderer.enabled = false);
        }

        public void ChangeColor(Color c) => _renderer.material.color = c;
    }
}
