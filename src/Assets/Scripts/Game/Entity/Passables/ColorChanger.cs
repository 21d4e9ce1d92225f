/*
 * Abstract color hook: Set forwards to the ChangeColor a subclass implements.
 */
using UnityEngine;

namespace VELMELIX.Utility
{
    public abstract class ColorChanger : MonoBehaviour
    {
        public abstract void ChangeColor(Color color);

        public void Set(Color color) => ChangeColor(color);
    }
}
