using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public class ThemeHandler : MonoBehaviour
    {
        private void Awake()
        {
        }
    }
}
