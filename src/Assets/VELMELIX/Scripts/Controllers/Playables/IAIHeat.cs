/*
 * Interface exposing a current color, a future color and a float Diff.
 */
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public interface IAIHeat
    {
        Color CurrentColor { get; set; }
        Color FutureColor { get; }
        float Diff { get; }
    }
}
