using UnityEngine;

public class SkinPanelManager : MonoBehaviour
{
    public static SkinPanelManager contoled { get; private set; }

    public bool isFull;

    private void Awake()
    {
        contoled = this;
    }
}
