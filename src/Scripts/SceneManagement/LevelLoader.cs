/*
 * Static wrappers that load a scene through SceneManager by build index or by name, and return the
 * current scene from SceneAsset.CurrentScene.
 */
using VELMELIX.Controllers.Scenes;
using UnityEngine.SceneManagement;

namespace VELMELIX.SceneManagement
{
    public static class LevelLoader
    {
        public static void LoadLevel(int sceneIndex)
            => SceneManager.LoadScene(sceneIndex);

        public static void LoadLevel(string sceneName)
            => SceneManager.LoadScene(sceneName);

        public static Scene GetCurrentScene() => SceneAsset.CurrentScene;
    }
}
