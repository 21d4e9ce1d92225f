/*
 * Loads the player and neutral color atlases from Resources into static properties, so any code
 * can turn a color into a material, and tracks the selected color index. The static lookups return
 * null until Awake has run. While the component is enabled, it listens for the unlock manager's
 * save-data event, stores that event's second value as the current index, and then raises
 * OnColorSet.
 */
namespace VELMELIX.DataHolders
{
using VELMELIX.Data;
using System;
using System.Linq;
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
        PlayerMaterials = Resources.LoadAll<AtlasHolderSO>("Atlases/Player");
        // Only the first neutral atlas is used; if LoadAll finds none, the [0] index throws.
        NotrMaterial = Resources.LoadAll<AtlasHolderSO>("Atlases/Notr")[0];
        NotrColor = NotrMaterial.Color;
    }

    private void OnEnable()
    {
        UnlockManager.OnSaveDataHandled += UnlockManagerOnOnSaveDataHandled;
    }

    private void OnDisable()
    {
        UnlockManager.OnSaveDataHandled -= UnlockManagerOnOnSaveDataHandled;
    }

    private void ColorChangeOnOnColorChange(int obj)
    {
        ColorSaveHandle(obj);
    }

    /// <summary>
    /// The index is stored before the event is raised, so OnColorSet listeners can rely on the new
    /// value.
    /// </summary>
    private static void ColorSaveHandle(int obj)
    {
        _currentColorIndex = obj;
        OnColorSet?.Invoke();
    }

    private void UnlockManagerOnOnSaveDataHandled(int arg2, int arg3)
    {
        ColorSaveHandle(arg3);
    }

    public static AtlasHolderSO GetAtlas(int index)
    {
        return PlayerMaterials[index];
    }

    public static Material GetMaterial(Color color)
    {
        // The color must be exactly equal to pick a player atlas; any color that matches none
        // falls back to the neutral material.
        return (PlayerMaterials.FirstOrDefault(a => a.Color == color) ?? NotrMaterial).Mat;
    }

    public static Color GetColor(AtlasHolderSO mat)
    {
        return mat.Color;
    }
}
}
