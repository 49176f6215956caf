using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// One toast of ToastTipsMgr: its text, how long it stays, where it shows (an anchor and an offset
/// in the anchor's space) and what is called when it has gone.
/// </summary>
public class ToastTipInfo
{
    public string m_Tips;
    public float m_Delay;
    public ToastPos m_TipsPos = ToastPos.Default;
    public Vector2 m_TipsOffset = Vector2.zero;
    public OnFinishToast m_OnFinishToast = null;

    public ToastTipInfo(string tips, float delay)
    {
        m_Tips = tips;
        m_Delay = delay;
    }
}
