// 文件名 :AnnounItem.cs
// 描述 :公告小界面的挂件脚本

using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Announcement;

/// <summary>
/// 公告条目类
/// </summary>
public class AnnounItem : DragpanelItem
{
    /// <summary>
    /// 公告对话主标题
    /// </summary>
    [SerializeField]
    private UILabel m_Title;

    /// <summary>
    /// 公告热门图标
    /// </summary>
    [SerializeField]
    private UISprite m_HotIcon;

    /// <summary>
    /// 公告按钮
    /// </summary>
    [SerializeField]
    private UIButtonMessage m_AnnounceButton;

    ///<summary>
    /// 公告按钮
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_AnnounceRadio;

    /// <summary>
    /// 外部控制句柄
    /// </summary>
    public GameObject m_ControlReciv;

    /// <summary>
    /// 本公告信息对应数据
    /// </summary>
    private CAnnounceInfo m_AnnounceInfo = null;

    /// <summary>
    /// 公告按钮
    /// </summary>
    public UIButtonMessage AnnounceButton
    {
        get { return m_AnnounceButton; }
    }

    /// <summary>
    /// 公告按钮
    /// </summary>
    public UICheckboxExtern AnnounceRadio
    {
        get { return m_AnnounceRadio; }
    }

    /// <summary>
    /// 设置公告条目的信息
    /// </summary>
    /// <param name="pInfo">公告的数据</param>
    public void SetItemInfo(CAnnounceInfo pInfo)
    {
        // A null entry keeps the previous data and title, but the item is still marked as
        // initialised.
        if (pInfo != null)
        {
            m_AnnounceInfo = pInfo;
            m_Title.text = pInfo.m_strAnnounceTitle;
            if (pInfo.m_bIsHot)
            {
                m_HotIcon.gameObject.SetActive(true);
            }
            else
            {
                m_HotIcon.gameObject.SetActive(false);
            }
        }

        m_HasInit = true;
    }

    /// <summary>
    /// 当一个公告条目被点击
    /// </summary>
    /// <param name="go">对应按钮句柄</param>
    public void OnItemClick(GameObject go)
    {
        if (m_ControlReciv != null)
        {
            // The stored entry is sent by name to the receiver, which must have a ShowAnnounce
            // method taking CAnnounceInfo; if none exists, nothing happens.
            m_ControlReciv.SendMessage("ShowAnnounce", m_AnnounceInfo, SendMessageOptions.DontRequireReceiver);
        }
    }
}
