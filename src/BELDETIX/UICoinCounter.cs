using UnityEngine;

public class UICoinCounter : MonoBehaviour
{
}
