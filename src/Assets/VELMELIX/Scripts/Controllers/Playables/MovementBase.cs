using System.Collections;
using UnityEngine;

namespace VELMELIX.Actions.Movement
{
    public class MovementBase : MonoBehaviour
    {
        [SerializeField] private float speed;

        public float Speed
        {
            get => speed;
            set => speed = value;
        }

        public IEnumerator SpeedUpAndDown()
        {
            yield break;
        }
    }
}
