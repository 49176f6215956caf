/*
 * Pages through the privilege data one level at a time, showing each page through a single info
 * item, with left and right buttons that appear only when a neighbouring page exists.
 */
using System;
using UnityEngine;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;

public class VIPUI_InfoList : MonoBehaviour 
{
    [SerializeField]
    private UIDraggablePanel m_VIPPanel;

    [SerializeField]
    private UIImageButton m_btnLeft;

    [SerializeField]
    private UIImageButton m_btnRight;

    [SerializeField]
    private VIPUI_InfoItem m_InfoItem;

    [SerializeField]
    private GameObject m_Loading;

    private UInt16 m_nShowIndex;

    private int m_nPageCount;

    public void InitVIPInfoList()
    {
        m_nPageCount = VIPData.Instance.VIPPrivilegeData.Count;
        // The list starts on the player's own level, clamped to the range from 1 to the page
        // count: level 0 opens page 1, and a level beyond the data opens the last page.
        m_nShowIndex = VIPData.Instance.VIPInfo.m_nLevel;

        //防止已经显示在界面上等级（继承等级）指定数据大小越界
        if( m_nShowIndex < 1)
        {
            m_nShowIndex = 1;
        }
        else if( m_nShowIndex > m_nPageCount)
        {
            m_nShowIndex = (UInt16)m_nPageCount;
        }

        ShowVipPrivilege();
    }

    /// <summary>
    /// 容错机制：退出界面时清空数据
    /// </summary>
    public void ClearData()
    {
        m_InfoItem.ClearData();
    }

    private void ShowVipPrivilege()
    {
        m_Loading.SetActive(true);

        m_VIPPanel.ResetPosition();

        // Hiding the arrows on the first and last page keeps the click handlers from moving the
        // index outside that range.
        m_btnLeft.gameObject.SetActive(m_nShowIndex > 1);
        m_btnRight.gameObject.SetActive(m_nShowIndex < m_nPageCount);

        CVIPPrivilegeInfo vipPrivilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(m_nShowIndex);
        // The item is rebuilt from the entry for the current index; the reset panel shows the page
        // from its top.
        m_InfoItem.InitVipPrivilegeInfo(vipPrivilegeInfo);

        m_Loading.SetActive(false);
    }

    void OnClick_LeftInfo()
    {
        --m_nShowIndex;
        ShowVipPrivilege();
    }

    void OnClick_RightInfo()
    {
        ++m_nShowIndex;
        ShowVipPrivilege();
    }
}
