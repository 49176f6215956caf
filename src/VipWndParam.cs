/*
 * Holds what a VIP window is opened with: the source UI flag, a byte origin, and optional extra
 * data.
 */
using UnityEngine;

using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Common;

public class VipWndParam
{
    public UIFlag m_UIFrom;
    public byte m_nGetRewardFrom;
    public object m_obExtraData;
    public VipWndParam(UIFlag uiFrom, byte openFrom)
    {
        m_UIFrom = uiFrom;
        m_nGetRewardFrom = openFrom;
    }
}
