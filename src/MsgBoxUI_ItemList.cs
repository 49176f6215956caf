/*
 * Shows the player's message box entries in a draggable grid and keeps a local copy of the list
 * taken from MsgBoxData. RefresItems rebuilds the grid from MsgBoxData, and RefreshItemWhenOpen
 * and ClearMsgItems change MsgBoxData, tell the server, and redraw. Those two read
 * m_CurMsgBoxInfoList, so they expect RefresItems to have filled it first. The tip label is shown
 * only when there are no entries.
 */
using System.Collections.Generic;

using UnityEngine;

using LoveDance.Client.Network.MsgBox;

public class MsgBoxUI_ItemList : MonoBehaviour
{
    [SerializeField]
    UIDraggableGrid m_ItemGrid;

    [SerializeField]
    UIDraggablePanel m_DraggablePanel;

    [SerializeField]
    MsgBoxUI_OptionList m_MsgBoxOptionList;

    [SerializeField]
    UILabel m_TipLabel;

    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    // Current msgbox item list.
    List<MsgBoxInfo> m_CurMsgBoxInfoList;

    void Awake()
    {
        // Offset and option list are handed to the grid once, before any RefresItems call adds
        // data.
        m_ItemGrid.InitOffset(m_Shifting);
        m_ItemGrid.AttachData(m_MsgBoxOptionList);
    }

    /// <summary>
    /// Add items and refresh the grid.
    /// </summary>
    public void RefresItems()
    {
        // Clear old items.
        m_ItemGrid.ClearData();

        // Move to top.
        m_DraggablePanel.ResetPosition();

        // Add new items.
        m_CurMsgBoxInfoList = MsgBoxData.GetMsgBoxList();
        // With zero entries only the tip label is shown. The grid was already cleared, so
        // RefreshGrid draws it empty.
        if (m_CurMsgBoxInfoList.Count > 0)
        {
            RefreshTipState(false);
            int nTotal = m_CurMsgBoxInfoList.Count;
            for (int i = 0; i < nTotal; i++)
            {
                m_ItemGrid.AddData(m_CurMsgBoxInfoList[i]);
            }
        }
        else
        {
            RefreshTipState(true);
        }

        // Refresh the grid.
        m_ItemGrid.RefreshGrid();
    }

    /// <summary>
    /// Refresh the msg item when the msg open UI function is clicked.
    /// </summary>
    /// <param name="srcInfo">msg info</param>
    /// <param name="msgType">msg type</param>
    public void RefreshItemWhenOpen(MsgBoxInfo srcInfo, MsgBoxInfoType msgType)
    {
        // Function entries are one-shot. If still in the local list, they are deleted from
        // MsgBoxData, reported to the server and dropped locally. Message entries stay and are
        // only flagged read. Either way, the grid is then rebuilt from the local list.
        if (m_CurMsgBoxInfoList != null)
        {
            if (msgType == MsgBoxInfoType.Function)
            {
                if (m_CurMsgBoxInfoList.Contains(srcInfo))
                {
                    MsgBoxData.DelMsg(srcInfo);
                    MsgBoxData.RequestMsgToServer(srcInfo);
                    m_CurMsgBoxInfoList.Remove(srcInfo);
                }
            }
            else if (msgType == MsgBoxInfoType.Message)
            {
                srcInfo.m_bRead = true;
            }
        }

        m_ItemGrid.ClearData();
        int nTotal = m_CurMsgBoxInfoList.Count;
        for (int i = 0; i < nTotal; i++)
        {
            m_ItemGrid.AddData(m_CurMsgBoxInfoList[i]);
        }

        // Refresh the grid.
        m_ItemGrid.RefreshGrid();
    }

    /// <summary>
    /// Clear the msgbox items.
    /// </summary>
    public void ClearMsgItems()
    {
        // There are two passes. The server is told about every non-null entry first, and only then
        // are the collected entries deleted, so the loop over m_CurMsgBoxInfoList never runs while
        // MsgBoxData is being changed. Null entries are logged and skipped.
        List<MsgBoxInfo> clearMsgBoxInfoList = new List<MsgBoxInfo>();
        int nTotal = m_CurMsgBoxInfoList.Count;
        for (int i = 0; i < nTotal; i++)
        {
            MsgBoxInfo srcInfo = m_CurMsgBoxInfoList[i];
            
            if (srcInfo != null)
            {
                MsgBoxData.RequestMsgToServer(srcInfo);
                clearMsgBoxInfoList.Add(srcInfo);
            }
            else
            {
                Debug.LogError("MsgBoxUI_ItemList ClearMsgItems failed.MsgBoxInfo can not be null.");
                continue;
            }
        }

        int nClearTotal = clearMsgBoxInfoList.Count;
        for (int i = 0; i < nClearTotal; i++)
        {
            MsgBoxData.DelMsg(clearMsgBoxInfoList[i]);
        }

        m_ItemGrid.ClearData();
        m_ItemGrid.RefreshGrid();
        m_DraggablePanel.ResetPosition();
    }

    public void RefreshTipState(bool stat)
    {
        if (stat)
        {
            // The tip text is looked up only when the label is about to be shown.
            m_TipLabel.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_Tip");
        }
        m_TipLabel.gameObject.SetActive(stat);
    }
}
