using LoveDance.Client.Common.Messengers;
using UnityEngine;

/// <summary>
/// Base of the managers of the prefabs that are created on first use and kept (guide arrow, toasts,
/// level up, login screen...). ShowPrefab creates the prefab (the view UI/&lt;PrefabName&gt;.view,
/// through a DynamicPrefabLoader object, mMono) and then broadcasts EventDef with the parameter
/// (Messenger&lt;object&gt;), which the prefab's own script listens for; once it exists, ShowPrefab only
/// broadcasts. The instance is a root object named PrefabName, kept across level loads; when it is
/// destroyed the next ShowPrefab creates it again.
/// </summary>
public class DynamicPrefabMgrBase
{
    /// <summary>
    /// The prefab's instance; null until created and after it is destroyed.
    /// </summary>
    protected GameObject mGO = null;

    /// <summary>
    /// The object that loads the prefab; null until the first ShowPrefab.
    /// </summary>
    protected DynamicPrefabLoader mMono = null;

    protected virtual string PrefabName
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// The event the prefab's script shows by; empty when showing is only creating.
    /// </summary>
    protected virtual string EventDef
    {
        get { return string.Empty; }
    }

    protected void ShowPrefab(object param)
    {
        if (mGO != null)
        {
            Broadcast(param);
            return;
        }
        if (mMono == null)
        {
            GameObject go = new GameObject("DynamicPrefabLoader_" + PrefabName);
            Object.DontDestroyOnLoad(go);
            mMono = go.AddComponent<DynamicPrefabLoader>();
        }
        mMono.ShowPrefab(this, PrefabName, param);
    }

    /// <summary>
    /// Called by the loader when the prefab's instance exists.
    /// </summary>
    internal void OnPrefabCreated(GameObject go)
    {
        mGO = go;
    }

    internal void Broadcast(object param)
    {
        if (!string.IsNullOrEmpty(EventDef))
        {
            Messenger<object>.Broadcast(EventDef, param, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
