/*
 * Component offering a parameterless GameEnd method for other code to call.
 */
using UnityEngine;

namespace VELMELIX.GoldenRush
{
    public class GoldenCorridorController : MonoBehaviour
    {
        public void GameEnd()
        {
        }
    }
}
