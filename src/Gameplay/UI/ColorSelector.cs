using UnityEngine;

public class ColorSelector : MonoBehaviour
{
    public void OnCardSelect()
    {
    }
}
