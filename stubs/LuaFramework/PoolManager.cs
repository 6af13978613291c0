// Stand-in for the LuaFramework template's PoolManager (named pools of game objects) and the game's
// ObjectPool (instances of a prefab kept for reuse).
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

public class ObjectPool : MonoBehaviour
{
	static ObjectPool s_Instance;
	readonly Dictionary<string, Stack<GameObject>> m_Pools = new Dictionary<string, Stack<GameObject>>();
	readonly Dictionary<GameObject, string> m_Spawned = new Dictionary<GameObject, string>();

	public static ObjectPool Instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = FindObjectOfType<ObjectPool>() ?? new GameObject("ObjectPool").AddComponent<ObjectPool>();
			return s_Instance;
		}
	}

	/// <summary>A recycled instance of the prefab, or a new one, under parent.</summary>
	public GameObject Spawn(GameObject prefab, Transform parent)
	{
		Stack<GameObject> pool;
		GameObject go = null;
		if (m_Pools.TryGetValue(prefab.name, out pool))
			while (go == null && pool.Count > 0)
				go = pool.Pop();
		if (go == null)
			go = Instantiate(prefab);
		go.transform.SetParent(parent, false);
		go.SetActive(true);
		m_Spawned[go] = prefab.name;
		return go;
	}

	public void Recycle(GameObject go)
	{
		string name;
		if (go == null || !m_Spawned.TryGetValue(go, out name))
		{
			Destroy(go);
			return;
		}
		m_Spawned.Remove(go);
		go.SetActive(false);
		go.transform.SetParent(transform, false);
		Stack<GameObject> pool;
		if (!m_Pools.TryGetValue(name, out pool))
			m_Pools[name] = pool = new Stack<GameObject>();
		pool.Push(go);
	}

	public void DestroyPool(string prefabName)
	{
		Stack<GameObject> pool;
		if (!m_Pools.TryGetValue(prefabName, out pool))
			return;
		foreach (GameObject go in pool)
			Destroy(go);
		m_Pools.Remove(prefabName);
	}

	public void DestroyAll()
	{
		foreach (string name in new List<string>(m_Pools.Keys))
			DestroyPool(name);
	}
}
