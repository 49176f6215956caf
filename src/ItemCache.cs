using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items made from a prefab under a parent and reused: OccupyItem takes the next item (creating it
/// when there is none to reuse), ResetCache hides every item so that they are taken again in the
/// same order. The caller places them.
/// </summary>
public class ItemCache<T> where T : CacheItemBase
{
    private readonly GameObject m_Prefab;
    private readonly Transform m_Parent;

    private readonly List<T> m_AllItems = new List<T>();
    private int m_nUsed = 0;

    public ItemCache(GameObject prefab, Transform parent)
    {
        m_Prefab = prefab;
        m_Parent = parent;
    }

    /// <summary>
    /// The next free item, shown; null when the prefab holds no T.
    /// </summary>
    public T OccupyItem()
    {
        T item = null;
        if (m_nUsed < m_AllItems.Count)
        {
            item = m_AllItems[m_nUsed];
        }
        else
        {
            GameObject go = (GameObject)Object.Instantiate(m_Prefab);
            go.transform.parent = m_Parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            item = go.GetComponent<T>();
            if (item == null)
            {
                Debug.LogError("ItemCache: prefab " + m_Prefab.name + " holds no " + typeof(T).Name);
                Object.Destroy(go);
                return null;
            }
            m_AllItems.Add(item);
        }
        item.gameObject.SetActive(true);
        m_nUsed++;
        return item;
    }

    public void ResetCache()
    {
        for (int i = 0; i < m_nUsed; ++i)
        {
            m_AllItems[i].gameObject.SetActive(false);
        }
        m_nUsed = 0;
    }
}
