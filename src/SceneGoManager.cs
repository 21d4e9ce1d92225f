/*
 * Singleton whose lowercase instance is set in Awake; CurrentLevelIndexMod reads SaveSystem.Level
 * on each access.
 */
using VELMELIX.Save;
using UnityEngine;

public class SceneGoManager : MonoBehaviour
{
    public static SceneGoManager instance { get; private set; }

    public int CurrentLevelIndexMod => SaveSystem.Level;

    private void Awake()
    {
        instance = this;
    }
}
