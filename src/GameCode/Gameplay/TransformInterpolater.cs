/*
 * Serializable class with no fields, so its instances carry no data.
 */
using System;

namespace VELMELIX.DataHolders
{
    [Serializable]
    public class TransformInterpolater
    {
    }
}
