using System;
using System.Collections;

namespace SuperPupSystems.Helper
{
    public static class CollectItemHelper
    {
        public static event Func<float, IEnumerator> OnBonusChainSuccess;
    }
}
