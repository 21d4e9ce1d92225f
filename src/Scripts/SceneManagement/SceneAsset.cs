/*
 * CurrentScene reads SceneManager's active scene afresh on every access, so it follows scene
 * changes.
 */
using UnityEngine.SceneManagement;

namespace VELMELIX.Controllers.Scenes
{
    public static class SceneAsset
    {
        public static Scene CurrentScene => SceneManager.GetActiveScene();
    }
}
