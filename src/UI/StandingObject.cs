using UnityEngine;

public class StandingObject : MonoBehaviour
{
}
