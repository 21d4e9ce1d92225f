/*
 * Holds one set of look variants as children of parent. SetActive(i) turns on child i only. With
 * three children, SetActive(1) shows child 1, and an out-of-range index hides all of them.
 */
using UnityEngine;

namespace VELMELIX.Entity.CharacterGfxes
{
    public class CharacterGFX : MonoBehaviour
    {
        public int Index => index;

        public Transform Parent => parent;

        [SerializeField] private int index;
        [SerializeField] private Transform parent;

        public void SetActive(int index)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                parent.GetChild(i).gameObject.SetActive(i == index);
            }
        }
    }
}
