/*
 * A passable bridge that tints its visual-effect lights and its child color changers with the
 * color the base reads in Start.
 */
using VELMELIX.Constants;
using VELMELIX.DataHolders;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Environment;
using VELMELIX.Utility;
using UnityEngine;
using UnityEngine.VFX;

namespace VELMELIX.Entity.Passables
{
    public class PassableBridge : PassableBase
    {

        private PassableColorChanger[] appearances;
        [SerializeField] private VisualEffect[] lights;
        protected void Awake()
        {
            // Filled in Awake, which runs before the base Start calls SetOthers, so the changers
            // are present when the color arrives.
            appearances = GetComponentsInChildren<PassableColorChanger>();
        }

        public void SetLights(Color c)
        {
            foreach (VisualEffect t in lights)
                t.SetVector4(Tags.COLORHDR, c.ColorGain());
        }

        private void SetPassableColorChangers(Color c)
        {
            foreach (var passableColorChanger in appearances)
                passableColorChanger.Set(c);
        }
        protected override void SetOthers(Color c)
        {
            SetLights(c);
            SetPassableColorChangers(c);
        }
    }
}
