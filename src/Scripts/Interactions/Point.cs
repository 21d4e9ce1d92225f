/*
 * MonoBehaviour subclass that adds no members.
 */
using UnityEngine;

namespace VELMELIX.Interactions
{
    public class Point : MonoBehaviour
    {
    }
}
