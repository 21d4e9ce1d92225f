/*
 * Recolors every IColorChanger under this object to the color of the first character passable
 * handler that enters the trigger. It then initializes the end passable holder under the
 * configured root.
 */
using System.Collections;
using VELMELIX.Entity.Environment.LevelEnds;
using VELMELIX.Entity.Passables;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd {
    public class EndPassableColorSetter : MonoBehaviour {
        [SerializeField] private Transform endPassableRoot;

        private IColorChanger[] _colorChangers;

        private bool worked;
        void Awake()
        {
            _colorChangers = GetComponentsInChildren<IColorChanger>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (!worked)
                StartCoroutine(ChangePassableApperiance(other));
        }

        private IEnumerator ChangePassableApperiance(Component other)
        {
            // Colliders without the handler leave worked false, so a later matching collider can
            // still trigger the change.
            if (!other.TryGetComponent(out CharacterPassableHandler handler)) yield break;
            worked = true;
            // The color is read and applied one frame after the handler is found.
            yield return null;
            foreach (var changer in _colorChangers)
                changer.ChangeColor(handler.color);
            endPassableRoot.GetComponent<EndPassableHolder>().Init();
        }
    }
}
