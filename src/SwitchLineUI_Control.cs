using LoveDance.Client.Common;
using LoveDance.Client.Logic.SwitchLine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SwitchLine;
using UnityEngine;

/// <summary>
/// The line switch window (UIFlag.UI_SwitchLine): the server's lines, each with its roles, and the line
/// the player is on; a line chosen is asked for (GameMsg_C2S_SwitchLine), and a role moved enters the world
/// again on it.
/// </summary>
public class SwitchLineUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_CurrentLine;

    [SerializeField]
    private UIGrid m_LineGrid;

    /// <summary>
    /// Copied for each line: its label, and a button that sends OnClickLine.
    /// </summary>
    [SerializeField]
    private GameObject m_LineItem;

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LineList, OnLineList);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_CurrentLine.text = SwitchLineData.m_strCurLineName;
        NetworkMgr.SendMsg(new GameMsg_C2S_GetLineList());
        base.OnShowWnd(wndData);
    }

    private void OnLineList(GameMsgBase msg)
    {
        SwitchLineData.m_Lines = ((GameMsg_S2C_LineList)msg).m_Lines;
        for (int i = m_LineGrid.transform.childCount - 1; i >= 0; --i)
        {
            Destroy(m_LineGrid.transform.GetChild(i).gameObject);
        }
        foreach (LineInfo line in SwitchLineData.m_Lines)
        {
            GameObject item = (GameObject)Instantiate(m_LineItem);
            item.name = "Line" + line.m_nLineID;
            item.transform.parent = m_LineGrid.transform;
            item.SetActive(true);
            item.GetComponentInChildren<UILabel>().text = line.m_strName + "  " + line.m_nRoleCount + "/" + line.m_nMaxRoles;
        }
        m_LineGrid.Reposition();
    }

    private void OnClickLine(GameObject item)
    {
        foreach (LineInfo line in SwitchLineData.m_Lines)
        {
            if (item.name == "Line" + line.m_nLineID)
            {
                GameMsg_C2S_SwitchLine msg = new GameMsg_C2S_SwitchLine();
                msg.m_LineId = line.m_nLineID;
                NetworkMgr.SendMsg(msg);
                // a role moved comes back into the world as a new role
                MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc });
                UIMgr.HideUI(UIID);
                return;
            }
        }
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
}
