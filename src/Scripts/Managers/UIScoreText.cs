/*
 * Scene singleton set in Awake that exposes CreateScoreParticle, taking a position, a score and a
 * color.
 */
using UnityEngine;

namespace VELMELIX.Managers
{
    public class UIScoreText : MonoBehaviour
    {
        public static UIScoreText Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void CreateScoreParticle(Vector3 position, int score, Color color)
        {
        }
    }
}
