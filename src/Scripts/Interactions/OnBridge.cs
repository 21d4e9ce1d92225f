/*
 * MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace VELMELIX.Interactions
{
    public class OnBridge : MonoBehaviour
    {
    }
}
