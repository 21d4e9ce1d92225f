/*
 * Component class that declares no members.
 */
using UnityEngine;

namespace VELMELIX.Interactions
{
    public class OutOfBridge : MonoBehaviour
    {
    }
}
