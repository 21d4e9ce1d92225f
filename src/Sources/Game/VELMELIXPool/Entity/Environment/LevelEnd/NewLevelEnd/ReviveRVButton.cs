using System;

namespace VELMELIX.UI.New
{
    public static class ReviveRVButton
    {
        public static event Action OnRvAccept;
    }
}
