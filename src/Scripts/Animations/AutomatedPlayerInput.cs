/*
 * Component that keeps the GameStage last passed to SetStage in a private field.
 */
using UnityEngine;

namespace VELMELIX.Entity
{
    public class AutomatedPlayerInput : MonoBehaviour
    {
        private GameStateController.GameStage stage;

        public void SetStage(GameStateController.GameStage gameStage)
        {
            stage = gameStage;
        }
    }
}
