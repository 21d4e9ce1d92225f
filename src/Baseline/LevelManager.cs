/*
 * Level manager singleton that reads and sets the saved level.
 */
using VELMELIX.Save;
using VELMELIX.SceneManagement;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance { get; private set; }

    [SerializeField] private bool infinite;

    private void Awake()
    {
        instance = this;
    }

    public int GetIndex() => SaveSystem.Level;

    public bool IsInfinite() => infinite;

    /// <summary>
    /// Saves level first, then loads it; the assignment yields the same value that is passed to
    /// LevelLoader.
    /// </summary>
    public void LoadLevel(int level, bool restart) => LevelLoader.LoadLevel(SaveSystem.Level = level);
}
