/*
 * Component offering a parameterless OutroAnimation method for other code to call.
 */
using UnityEngine;

namespace VELMELIX.GoldenRush
{
    public class UIGoldenStageOutro : MonoBehaviour
    {
        public void OutroAnimation()
        {
        }
    }
}
