/*
 * Restart handlers: both methods reload the active scene by its build index, which discards its
 * current state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class MainMenu : MonoBehaviour
    {
        public void RestartLevelButton() => RestartLevelButton0();

        public void RestartLevelButton0()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
