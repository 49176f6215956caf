/*
 * Holds the UI flag a switch comes from and the one it goes to, set only in the constructor.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class SwitchInfo
{
    UIFlag m_SwitchFrom;
    UIFlag m_SwitchTo;

    public SwitchInfo(UIFlag switchFrom, UIFlag switchTo)
    {
        m_SwitchFrom = switchFrom;
        m_SwitchTo = switchTo;
    }

    public UIFlag From
    {
        get { return m_SwitchFrom; }
    }

    public UIFlag To
    {
        get { return m_SwitchTo; }
    }
}
