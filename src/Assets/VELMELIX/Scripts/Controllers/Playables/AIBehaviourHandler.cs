using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public class AIBehaviourHandler : MonoBehaviour
    {
    }
}
