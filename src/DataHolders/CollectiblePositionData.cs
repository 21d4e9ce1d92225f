/*
 * Editor-creatable asset, added through the asset menu, that stores a serialized array of world
 * positions that callers can read or replace whole.
 */
namespace VELMELIX.DataHolders
{
using UnityEngine;

[CreateAssetMenu(menuName = "VALROVO/PositionsData")]
public class CollectiblePositionData : ScriptableObject
{
    [SerializeField]
    private Vector3[] positions;

    public Vector3[] Positions
    {
        get { return positions; }
        set { positions = value; }
    }
}
}
