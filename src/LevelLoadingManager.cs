/*
 * Singleton set in Awake whose LoadLevel passes a scene index straight to LevelLoader.LoadLevel.
 */
using VELMELIX.SceneManagement;
using UnityEngine;

public class LevelLoadingManager : MonoBehaviour
{
    public static LevelLoadingManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void LoadLevel(int sceneIndex) => LevelLoader.LoadLevel(sceneIndex);
}
