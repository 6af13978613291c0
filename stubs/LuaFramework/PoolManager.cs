// Stand-in for the LuaFramework template's PoolManager: named pools of game objects.
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
	public class GameObjectPool
	{
		readonly GameObject m_Prefab;
		readonly Transform m_Root;
		readonly int m_MaxSize;
		readonly Queue<GameObject> m_Available = new Queue<GameObject>();

		public GameObjectPool(string poolName, GameObject prefab, int initCount, int maxSize, Transform root)
		{
			m_Prefab = prefab;
			m_Root = root;
			m_MaxSize = maxSize;
			for (int i = 0; i < initCount; i++)
				Release(Object.Instantiate(prefab, root));
		}

		public GameObject Get()
		{
			GameObject go = m_Available.Count > 0 ? m_Available.Dequeue() : Object.Instantiate(m_Prefab, m_Root);
			go.SetActive(true);
			return go;
		}

		public void Release(GameObject go)
		{
			if (m_Available.Count >= m_MaxSize)
			{
				Object.Destroy(go);
				return;
			}
			go.SetActive(false);
			m_Available.Enqueue(go);
		}

		public void Destroy()
		{
			while (m_Available.Count > 0)
				Object.Destroy(m_Available.Dequeue());
		}
	}

	public class PoolManager : MonoBehaviour
	{
		readonly Dictionary<string, GameObjectPool> m_Pools = new Dictionary<string, GameObjectPool>();

		public GameObjectPool CreateGameObjectPool(string poolName, GameObject prefab, int initSize, int maxSize, Transform root)
		{
			GameObjectPool pool = new GameObjectPool(poolName, prefab, initSize, maxSize, root);
			m_Pools[poolName] = pool;
			return pool;
		}

		public GameObjectPool GetPool(string poolName)
		{
			GameObjectPool pool;
			return m_Pools.TryGetValue(poolName, out pool) ? pool : null;
		}

		public GameObject Get(string poolName)
		{
			GameObjectPool pool = GetPool(poolName);
			return pool == null ? null : pool.Get();
		}

		public void Release(string poolName, GameObject go)
		{
			GameObjectPool pool = GetPool(poolName);
			if (pool != null) pool.Release(go);
			else Object.Destroy(go);
		}

		/// <summary>Destroys the objects the pool holds; the pool stays.</summary>
		public void Release(string poolName)
		{
			GameObjectPool pool = GetPool(poolName);
			if (pool != null) pool.Destroy();
		}

		public void SetPoolNull(string poolName)
		{
			m_Pools.Remove(poolName);
		}

		public void Clear()
		{
			foreach (GameObjectPool pool in m_Pools.Values)
				pool.Destroy();
			m_Pools.Clear();
		}
	}
}
