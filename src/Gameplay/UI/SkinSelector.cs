using UnityEngine;

public class SkinSelector : MonoBehaviour
{
    public void OnCardSelect()
    {
    }
}
