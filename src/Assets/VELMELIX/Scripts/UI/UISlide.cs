using UnityEngine;

namespace VELMELIX.UI
{
    public class UISlide : MonoBehaviour
    {
        public void In()
        {
        }

        public void Out()
        {
        }
    }
}
