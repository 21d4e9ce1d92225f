/*
 * Empty component marking the 3D UI coin.
 */
using UnityEngine;

namespace VELMELIX.UI
{
    public class UICoin3D : MonoBehaviour
    {
    }
}
