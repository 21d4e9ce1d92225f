/*
 * ScoreSelf returns the serialized score, whatever color is passed.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public class ScoreTextBehaviour : MonoBehaviour
    {
        [SerializeField] private int score;

        public int ScoreSelf(Color color) => score;
    }
}
