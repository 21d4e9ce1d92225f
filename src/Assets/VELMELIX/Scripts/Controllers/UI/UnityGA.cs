/*
 * Static relay for level start and end events; with no subscribers, ?. makes a call a no-op. It
 * also holds a daily index and task names.
 */
using System;

namespace VELMELIX.Controllers.Playables
{
    public static class UnityGA
    {
        public static event Action<ActionController[]> OnLevelStart;
        public static event Action<bool> OnLevelEnd;

        public static int dailyIndex;
        public static string[] Tasks = { "Task1", "Task2", "Task3" };

        public static void LevelStart(ActionController[] characters) => OnLevelStart?.Invoke(characters);

        public static void LevelEnd(bool isSuccesfull) => OnLevelEnd?.Invoke(isSuccesfull);
    }
}
