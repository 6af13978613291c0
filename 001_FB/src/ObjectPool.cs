using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps instances of prefabs for reuse: Spawn gives a recycled instance of the prefab (matched by
/// name) or a new one, Recycle puts an instance back.
/// </summary>
public class ObjectPool : SingletonMono<ObjectPool>
{
    readonly Dictionary<string, Stack<GameObject>> m_Pools = new Dictionary<string, Stack<GameObject>>();
    readonly Dictionary<GameObject, string> m_Spawned = new Dictionary<GameObject, string>();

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
