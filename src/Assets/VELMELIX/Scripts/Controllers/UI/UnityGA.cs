using System;

namespace VELMELIX.Controllers.Playables
{
    public static class UnityGA
    {
        public static event Action<ActionController[]> OnLevelStart;
        public static event Action<bool> OnLevelEnd;

        public static int dailyIndex;
        public static string[] Tasks = { };
    }
}
