/*
 * Single-method contract for applying a Color to something.
 */
using UnityEngine;

namespace VELMELIX.Utility
{
    public interface IColorChanger
    {
        void ChangeColor(Color color);
    }
}
