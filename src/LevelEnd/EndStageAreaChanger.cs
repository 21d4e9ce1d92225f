/*
 * Recolors one material slot of this object's renderer and starts its serialized animations.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace VELMELIX.Entity.Environment.LevelEnd {
    public class EndStageAreaChanger : MonoBehaviour {
        private Renderer _renderer;

        [SerializeField] private ParticleSystem edgeGlow;

        [SerializeField] private int materialIndex;

        [SerializeField] private Animation[] anims;

        private bool changed;
        void Awake()
        {
            _renderer = GetComponent<Renderer>();
        }

        public void ChangeColor(Color c)
        {
            // Renderer.materials returns instanced copies, so only this renderer changes.
            // materialIndex must be within the renderer's material count.
            _renderer.materials[materialIndex].SetColor("_Color", c);
            
            anims.ToList().ForEach(x =>
            {
                // Each animation's object is activated before playing, so animations kept inactive
                // in the scene can still run.
                x.gameObject.SetActive(true);
                x.Play();
            });
        }
    }
}
