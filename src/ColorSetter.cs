/*
 * Exposes the serialized start color through IColorSetter's color.
 */
using UnityEngine;

namespace VELMELIX.Utility
{
    public class ColorSetter : MonoBehaviour, IColorSetter
    {
        [SerializeField] private Color startColor;

        public Color color => startColor;
    }
}
