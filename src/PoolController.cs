using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the board's pieces for reuse, one list per piece class: a returned piece is switched off
/// under this object, and getFromPool hands it out again (or a new copy of the prefab).
/// </summary>
public class PoolController : MonoBehaviour
{
    public static PoolController Instance { get; private set; }

    private Dictionary<Type, List<CandyBehaviour>> mPool = new Dictionary<Type, List<CandyBehaviour>>();

    private void Awake()
    {
        Instance = this;
    }

    public CandyBehaviour getFromPool(CandyBehaviour prefab, Transform parent)
    {
        List<CandyBehaviour> list;
        CandyBehaviour candy;
        if (mPool.TryGetValue(prefab.GetType(), out list) && list.Count > 0)
        {
            candy = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            candy.gameObject.SetActive(true);
        }
        else
        {
            candy = Instantiate(prefab);
        }
        candy.transform.SetParent(parent);
        return candy;
    }

    public void returnToPool(CandyBehaviour candy)
    {
        List<CandyBehaviour> list;
        if (!mPool.TryGetValue(candy.GetType(), out list))
        {
            list = new List<CandyBehaviour>();
            mPool[candy.GetType()] = list;
        }
        if (!list.Contains(candy))
        {
            candy.gameObject.SetActive(false);
            candy.transform.SetParent(transform);
            list.Add(candy);
        }
    }
}
