/*
 * Records a collider's GameObject and enabled state when it is built, so later changes to the
 * collider are not reflected. IsActive can be reset, even to null. CharacterColor is set by
 * callers.
 */
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public class PassableInformation
    {
        public PassableInformation(Collider collider, Vector3 passPosition, Transform firstPlacer)
        {
            MeshGameObject = collider.gameObject;
            IsActive = collider.enabled;
        }

        public GameObject MeshGameObject { get; }
        public bool? IsActive { get; set; }
        public Color CharacterColor { get; set; }
    }
}
