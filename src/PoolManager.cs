/*
 * Hands out reusable copies of named prefabs. GetObject looks the name up in poolList once no
 * inactive copy is left, instantiates one, and keeps it in that name's list. The copy comes back
 * inactive, so the caller must activate it. A copy counts as free again once it is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectPool
{
    public string name;

    public GameObject prefab;
}

/// <summary>
/// Hands out inactive copies of the prefabs in poolList, reusing those that are inactive again.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    public ObjectPoolList poolList;

    Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetObject(string name)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(name, out pool))
        {
            pool = new List<GameObject>();
            pools[name] = pool;
        }
        foreach (GameObject obj in pool)
        {
            // The first inactive copy is reused. A copy that the caller never activates is handed
            // out again on the next call for the same name.
            if (!obj.activeSelf)
                return obj;
        }
        GameObject newObj = Instantiate(poolList.PoolList.Find(p => p.name == name).prefab);
        newObj.SetActive(false);
        pool.Add(newObj);
        return newObj;
    }
}
