/*
 * Component offering a parameterless AnimStop method for other code to call.
 */
using UnityEngine;

namespace VELMELIX.UI.Stage.Visuals.UIAnim
{
    public class UIFlavor : MonoBehaviour
    {
        public void AnimStop()
        {
        }
    }
}
