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
            var boost = speed * 0.5f;
            speed += boost;
            yield return new WaitForSeconds(1f);
            speed -= boost;
        }
    }
}
