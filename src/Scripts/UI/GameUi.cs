/*
 * Scans the scene and returns the first active object of type T, or null if there is none.
 */
using UnityEngine;

namespace VELMELIX.UI
{
    public static class GameUi
    {
        public static T GetView<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }
    }
}
