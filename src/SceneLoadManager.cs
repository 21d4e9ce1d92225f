/*
 * Static wrapper that passes a scene index to LevelLoader.LoadLevel.
 */
using VELMELIX.SceneManagement;

public static class SceneLoadManager
{
    public static void LoadSkinSceneDirect(int sceneIndex) => LevelLoader.LoadLevel(sceneIndex);
}
