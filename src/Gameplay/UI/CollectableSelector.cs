using UnityEngine;

public class CollectableSelector : MonoBehaviour
{
    public void OnCardSelect()
    {
    }
}
