/*
 * Spins this object about axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class UIRotateAround : MonoBehaviour
{
    [SerializeField] private Vector3 axis;
    [SerializeField] private float speed;
    
    void Update()
    {
        transform.Rotate(axis, speed * Time.deltaTime);
    }
}
