using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps effect objects for reuse across scenes. Each objectsIndex (and objectFade) has a prefab,
/// set in the scene in enum order; getFromPool hands out a kept object of that index or a new copy
/// of its prefab, and returnToPool puts one back, switched off, under this object.
/// </summary>
public class GlobalObjectPool : Singleton<GlobalObjectPool>
{
    public enum objectsIndex
    {
        starFire,
        firework_A,
        firework_B,
        firework_C,
        fireworkShooter,
        coinFly,
        diamondFly,
        fish,
        xp,
    }

    public enum objectFade
    {
        items,
    }

    public GameObject[] objectPrefabs;
    public GameObject[] fadePrefabs;

    private Dictionary<int, List<GameObject>> mObjects = new Dictionary<int, List<GameObject>>();
    private Dictionary<int, List<GameObject>> mFades = new Dictionary<int, List<GameObject>>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public GameObject getFromPool(objectsIndex index, bool active = true)
    {
        return take(mObjects, (int)index, objectPrefabs, active);
    }

    public GameObject getFromPoolFade(objectFade index)
    {
        return take(mFades, (int)index, fadePrefabs, true);
    }

    public void returnToPool(GameObject obj, objectsIndex index)
    {
        put(mObjects, (int)index, obj);
    }

    public void ReturnToPoolFade(GameObject obj, objectFade index)
    {
        put(mFades, (int)index, obj);
    }

    /// <summary>
    /// Destroys the objects kept in the pools; the next get makes new copies.
    /// </summary>
    public void RemoveDataObjectCalled()
    {
        foreach (List<GameObject> list in mObjects.Values)
        {
            foreach (GameObject obj in list)
            {
                Destroy(obj);
            }
        }
        foreach (List<GameObject> list in mFades.Values)
        {
            foreach (GameObject obj in list)
            {
                Destroy(obj);
            }
        }
        mObjects.Clear();
        mFades.Clear();
    }

    /// <summary>
    /// Drops the data loaded for the pool. This pool's prefabs come from the scene and it loads
    /// no data files, so there is nothing to drop.
    /// </summary>
    public void RemoveDataJsonCalled()
    {
    }

    private GameObject take(Dictionary<int, List<GameObject>> pool, int index, GameObject[] prefabs, bool active)
    {
        List<GameObject> list;
        GameObject obj;
        if (pool.TryGetValue(index, out list) && list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        else
        {
            // Cloned from the prefab switched off when taken inactive, so the clone wakes only when switched on.
            GameObject prefab = prefabs[index];
            bool prefabActive = prefab.activeSelf;
            prefab.SetActive(active && prefabActive);
            obj = Instantiate(prefab, transform);
            prefab.SetActive(prefabActive);
        }
        obj.SetActive(active);
        return obj;
    }

    private void put(Dictionary<int, List<GameObject>> pool, int index, GameObject obj)
    {
        List<GameObject> list;
        if (!pool.TryGetValue(index, out list))
        {
            list = new List<GameObject>();
            pool[index] = list;
        }
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        if (!list.Contains(obj))
        {
            list.Add(obj);
        }
    }
}
