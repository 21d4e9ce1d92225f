using UnityEngine;

namespace GameCore
{
    public class PlayerController : MonoBehaviour
    {
        public float jumpHeight;
        public float radius;
        public float rotationSpeed;
    }
}
