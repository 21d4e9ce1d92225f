using System;

namespace VELMELIX.UI.New
{
    public static class Reviver
    {
        public static event Action<bool> OnRevive;
    }
}
