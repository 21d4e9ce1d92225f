/*
 * Component with a public Fertilization method that takes a count.
 */
using UnityEngine;

namespace VELMELIX.Interactions
{
    public class SpawnActions : MonoBehaviour
    {
        public void Fertilization(int count)
        {
        }
    }
}
