/*
 * Component with a public FetchAll method.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class CrowdManager : MonoBehaviour
    {
        public void FetchAll()
        {
        }
    }
}
