using System;
using System.Collections.Generic;
using UnityEngine;
namespace VELMELIX.Core
{
	public class ObjectPooler : MonoBehaviour
	{
		[Serializable]
		public struct Pool
		{
			public ReusableType type;
			public int size;
			public Transform parent;
			public GameObject[] prefabs;
		}
		[SerializeField]
		private List<Pool> pools;
		private Dictionary<ReusableType, Queue<GameObject>> poolHolder;
		public static ObjectPooler Instance;
		private void Awake()
		{
		}
		private void Start()
		{
		}
		public GameObject SpawnFromPool(ReusableType type)
		{
			return null;
		}
		public void AddToPool(ReusableType type, GameObject obj)
		{
		}
		private Transform FindParent(ReusableType type)
		{
			return null;
		}
	}
}
