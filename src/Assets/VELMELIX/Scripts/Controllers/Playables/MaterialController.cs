using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class MaterialController : MonoBehaviour
    {
        public Material mat;
    }
}
