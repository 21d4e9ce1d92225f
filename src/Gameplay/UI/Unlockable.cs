/*
 * Abstract ScriptableObject base for unlockable items: an unlock level, an unlocked flag, and a
 * state of Unlocked, InUse or Offscreen.
 */
using UnityEngine;

public abstract class Unlockable : ScriptableObject
{
    public enum UnlockableState
    {
        Unlocked,
        InUse,
        Offscreen
    }

    public int unlockLevel;
    public bool unlocked;
    public UnlockableState state;
}
