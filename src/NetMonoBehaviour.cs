using LoveDance.Client.Network;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that receives network messages through its own NetObserver. Subclasses extend
/// OnEnableEx, OnDisableEx and OnDestroyEx instead of declaring OnEnable, OnDisable and OnDestroy;
/// after OnDestroyEx the observer is released, so a destroyed object receives no more messages.
/// </summary>
public class NetMonoBehaviour : MonoBehaviour
{
    private NetMsgObserver m_NetObserver = null;

    public NetMsgObserver NetObserver
    {
        get
        {
            if (m_NetObserver == null)
            {
                m_NetObserver = new NetMsgObserver();
            }
            return m_NetObserver;
        }
    }

    private void OnEnable()
    {
        OnEnableEx();
    }

    private void OnDisable()
    {
        OnDisableEx();
    }

    private void OnDestroy()
    {
        OnDestroyEx();
        if (m_NetObserver != null)
        {
            m_NetObserver.Release();
            m_NetObserver = null;
        }
    }

    public virtual void OnEnableEx()
    {
    }

    public virtual void OnDisableEx()
    {
    }

    public virtual void OnDestroyEx()
    {
    }
}
