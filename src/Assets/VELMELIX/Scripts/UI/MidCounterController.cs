using UnityEngine;

namespace VELMELIX.UI
{
    public class MidCounterController : MonoBehaviour
    {
        public void StartCounter()
        {
        }
    }
}
