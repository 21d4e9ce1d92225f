/*
 * In Awake, activates only the child whose index equals the saved theme index modulo the child
 * count, and deactivates the rest. For example, a saved index of 4 with 3 children shows child 1.
 */
using VELMELIX.Save;
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public class ThemeHandler : MonoBehaviour
    {
        private void Awake()
        {
            for (var i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(i == SaveSystem.CurrentThemeIndex % transform.childCount);
        }
    }
}
