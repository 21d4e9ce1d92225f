/*
 * Pre-creates inactive GameObjects for each ReusableType and hands them out and takes them back
 * through per-type queues. Awake sets the static Instance and an empty dictionary, while Start
 * fills the queues, so SpawnFromPool needs Start to have run first. Objects returned through
 * AddToPool are deactivated, reparented under their pool's parent, and queued at the back.
 */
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
			Instance = this;
			poolHolder = new Dictionary<ReusableType, Queue<GameObject>>();
		}
		private void Start()
		{
			foreach (var pool in pools)
			{
				var queue = new Queue<GameObject>();
				for (var i = 0; i < pool.size; i++)
				{
					// Prefabs are cycled in turn: a size of 5 with two prefabs A and B gives A, B,
					// A, B, A.
					var obj = Instantiate(pool.prefabs[i % pool.prefabs.Length], pool.parent);
					obj.SetActive(false);
					queue.Enqueue(obj);
				}
				poolHolder[pool.type] = queue;
			}
		}
		public GameObject SpawnFromPool(ReusableType type)
		{
			// A spawned object leaves the queue until AddToPool returns it. Dequeue on an empty
			// queue, or a type without a pool, throws.
			var obj = poolHolder[type].Dequeue();
			obj.SetActive(true);
			if (obj.TryGetComponent(out IReusable reusable)) reusable.Reuse();
			return obj;
		}
		public void AddToPool(ReusableType type, GameObject obj)
		{
			obj.SetActive(false);
			obj.transform.SetParent(FindParent(type));
			poolHolder[type].Enqueue(obj);
		}
		private Transform FindParent(ReusableType type)
		{
			// When no pool matches, Find returns a default Pool whose parent is null.
			return pools.Find(pool => pool.type == type).parent;
		}
	}
}
