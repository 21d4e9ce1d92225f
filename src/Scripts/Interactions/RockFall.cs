/*
 * Component owning a RockLord created by its field initializer, plus a public RockInteract method.
 */
using UnityEngine;

namespace VELMELIX.Interactions
{
    public class RockFall : MonoBehaviour
    {
        public RockLord rockLord = new RockLord();

        public void RockInteract()
        {
        }
    }
}
