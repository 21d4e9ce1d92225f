/*
 * Color of the first child renderer's material; .material gives that renderer its own copy.
 */
using UnityEngine;

namespace VELMELIX.Entity
{
    public class PlayerMaterialController : MonoBehaviour
    {
        public Color MaterialColor => GetComponentInChildren<Renderer>().material.color;
    }
}
