using System.Collections;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// Loads and creates the prefab of a DynamicPrefabMgrBase, then hands it the last show asked for
/// meanwhile (unless OnStopShowPrefab cancelled it).
/// </summary>
public class DynamicPrefabLoader : MonoBehaviour
{
    private DynamicPrefabMgrBase m_Mgr = null;
    private string m_PrefabName = string.Empty;
    private bool m_bLoading = false;
    private bool m_bHasShow = false;
    private object m_Param = null;

    internal void ShowPrefab(DynamicPrefabMgrBase mgr, string prefabName, object param)
    {
        m_Mgr = mgr;
        m_PrefabName = prefabName;
        m_bHasShow = true;
        m_Param = param;
        if (!m_bLoading)
        {
            m_bLoading = true;
            StartCoroutine(LoadPrefab());
        }
    }

    /// <summary>
    /// The show waiting for the prefab is dropped; the prefab is still created.
    /// </summary>
    public void OnStopShowPrefab()
    {
        m_bHasShow = false;
        m_Param = null;
    }

    private IEnumerator LoadPrefab()
    {
        IEnumerator itor = UIWndLoader.LoadUIWnd(m_PrefabName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        GameObject prefab = UIWndLoader.GetUIWnd(m_PrefabName);
        m_bLoading = false;
        if (prefab == null)
        {
            Debug.LogError("DynamicPrefabLoader: no view of prefab " + m_PrefabName);
            yield break;
        }
        GameObject go = (GameObject)Object.Instantiate(prefab);
        UIWndLoader.ReleaseUIWnd(m_PrefabName);
        go.name = m_PrefabName;
        DontDestroyOnLoad(go);
        m_Mgr.OnPrefabCreated(go);
        if (m_bHasShow)
        {
            object param = m_Param;
            m_bHasShow = false;
            m_Param = null;
            m_Mgr.Broadcast(param);
        }
    }
}
