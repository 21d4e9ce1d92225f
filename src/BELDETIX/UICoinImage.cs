using UnityEngine;

public class UICoinImage : MonoBehaviour
{
    public Transform target;

    public void ManualTimeInit(float time)
    {
    }
}
