/*
 * Shows the color it is given only while the camera is in Play mode, and the serialized color c
 * otherwise.
 */
using VELMELIX.Entity.Inputs;
using VELMELIX.Managers;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Placers
{
    public class BonusCollectiblePlacer : CollectiblePlacer
    {
        [SerializeField] private Color c;
        
        public override void ChangeColor(Color color)
        {
            base.ChangeColor(CameraHandler.Instance.Mode == CameraMode.Play ? color : c);
        }
    }
}
