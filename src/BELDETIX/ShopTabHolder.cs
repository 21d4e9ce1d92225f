using System.Collections.Generic;
using UnityEngine;

public class ShopTabHolder : MonoBehaviour
{
    public static ShopTabHolder contoled { get; private set; }

    public List<SkinObject> skinList = new List<SkinObject>();

    private void Awake()
    {
        contoled = this;
    }

    public int GetTabCount() => skinList.Count;
}
