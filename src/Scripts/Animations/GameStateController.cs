/*
 * Static container for the GameStage enum, whose only value is PostLevel.
 */
namespace VELMELIX.Entity
{
    public static class GameStateController
    {
        public enum GameStage
        {
            PostLevel
        }
    }
}
