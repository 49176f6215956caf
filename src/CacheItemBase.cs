using UnityEngine;

/// <summary>
/// Base of the items that an item cache creates once and reuses: m_HasInit is set by the item when
/// its one-time setup is done, so a reused item skips it.
/// </summary>
public class CacheItemBase : MonoBehaviour
{
    protected bool m_HasInit = false;

    public bool HasInit()
    {
        return m_HasInit;
    }
}
