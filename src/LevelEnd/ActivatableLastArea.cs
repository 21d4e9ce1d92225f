/*
 * Last end-stage area; it keeps the base area's trigger and recolor behaviour unchanged.
 */
using System;
using UnityEngine;
using Extentions;
using TMPro;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class ActivatableLastArea : ActivatableArea
    {
    }
}
