/*
 * Base movement action holding the speed that movers and the path requester read.
 */
using System.Collections;
using VELMELIX.Core;
using UnityEngine;

namespace VELMELIX.Actions.Movement
{
    public class MovementBase : MonoBehaviour, IAction
    {
        [SerializeField] private float speed;

        public float Speed
        {
            get => speed;
            set => speed = value;
        }

        public ActionType ActionType => ActionType.Movement;

        /// <summary>
        /// Disabling the component stops its Unity update callbacks.
        /// </summary>
        public void Cancel() => enabled = false;

        /// <summary>
        /// Raises speed by half for one second, e.g. 4 to 6 and back to 4. The same boost is
        /// subtracted, so changes made during the wait carry over. Run with StartCoroutine.
        /// </summary>
        public IEnumerator SpeedUpAndDown()
        {
            var boost = speed * 0.5f;
            speed += boost;
            yield return new WaitForSeconds(1f);
            speed -= boost;
        }
    }
}
