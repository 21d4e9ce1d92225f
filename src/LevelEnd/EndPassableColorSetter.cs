using System.Collections;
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
            yield return null;
        }
    }
}
