/*
 * Singleton set in Awake with a public isFull flag.
 */
using UnityEngine;

public class SkinPanelManager : MonoBehaviour
{
    public static SkinPanelManager Instance { get; private set; }

    public bool isFull;

    private void Awake()
    {
        Instance = this;
    }
}
