namespace VELMELIX.DataHolders
{
using VELMELIX.Data;
using System;
using UnityEngine;

public class ColorHolder : MonoBehaviour
{
    public static AtlasHolderSO[] PlayerMaterials { get; private set; }

    public static AtlasHolderSO NotrMaterial { get; private set; }
    public static Color NotrColor { get; private set; }

    public static event Action OnColorSet;

    [SerializeField]
    private Color[] colors;
    private static int _currentColorIndex;
    private static readonly int BaseColor;

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void ColorChangeOnOnColorChange(int obj)
    {
    }

    private static void ColorSaveHandle(int obj)
    {
    }

    private void UnlockManagerOnOnSaveDataHandled(int arg2, int arg3)
    {
    }

    public static AtlasHolderSO GetAtlas(int index)
    {
        return null;
    }

    public static Material GetMaterial(Color color)
    {
        return null;
    }

    public static Color GetColor(AtlasHolderSO mat)
    {
        return default(Color);
    }
}
}
