/*
 * Has only an empty Awake, so it adds no behaviour of its own.
 */
using UnityEngine;

public class GenericObstacle : MonoBehaviour
{


	private void Awake()
	{


	}



}
