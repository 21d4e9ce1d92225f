// Stand-in for EPO Outline: the outline component, nothing drawn.
using UnityEngine;

namespace EPOOutline
{
    public class Outlinable : MonoBehaviour
    {
    }
}
