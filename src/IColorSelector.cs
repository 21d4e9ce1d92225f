/*
 * Contract for picking an AtlasHolderSO color: read it, change it, pick one at random, and hear
 * about changes through OnColorSet.
 */
using System;

namespace VELMELIX
{
    public interface IColorSelector
    {
        event Action<AtlasHolderSO> OnColorSet;
        AtlasHolderSO so { get; }
        AtlasHolderSO CurrentColor { get; }
        void Change(AtlasHolderSO atlas);
        void RandomColorForward();
    }
}
