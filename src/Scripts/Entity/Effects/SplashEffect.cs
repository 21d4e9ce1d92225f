/*
 * A splash effect whose colour is stored by SetColor and applied to the MeshRenderer's material
 * only when Play runs, so SetColor has to come first.
 */
using UnityEngine;

namespace VELMELIX.Entity.Effects
{
    public class SplashEffect :EffectBase
    {
        [SerializeField] private ParticleSystem ps;
        [SerializeField] private Animation anim;
        private Color color;
        private void Awake()
        {
            // Awake replaces the inspector values with the first matching components found on this
            // object or its children.
            ps = GetComponentInChildren<ParticleSystem>();
            anim = GetComponentInChildren<Animation>();

        }

        [ContextMenu(nameof(Play))]
        public override void Play()
        {
            // A child named "splf" is destroyed, if there is one, before the colour is applied.
            var sp = transform.Find("splf");
            if(sp)
                Destroy(sp.gameObject);

            GetComponent<MeshRenderer>().material.color = color;
        }


        public void SetColor(Color c)
        {
            color = c;
        }

        public override void Stop()
        {
            anim.Stop();
        }
    }
}
