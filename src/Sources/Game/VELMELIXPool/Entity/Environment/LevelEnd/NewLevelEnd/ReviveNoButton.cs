using System;

namespace VELMELIX.UI.New
{
    public static class ReviveNoButton
    {
        public static event Action OnRvDecline;
    }
}
