using UnityEngine;

/// <summary>
/// An announcement's line in the activity building's scrolling briefs; a click opens the
/// announcement (the receiver's OnClickBrief).
/// </summary>
public class ActivityUI_BriefItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private GameObject m_HotMark;

    public CAnnounceInfo m_Info = null;
    private GameObject m_Receiver = null;

    public void SetInfo(CAnnounceInfo info, GameObject receiver)
    {
        m_Info = info;
        m_Receiver = receiver;
        m_Title.text = info.m_strAnnounceTitle;
        m_HotMark.SetActive(info.m_bIsHot);
    }

    private void OnClick()
    {
        if (m_Receiver != null)
        {
            m_Receiver.SendMessage("OnClickBrief", gameObject);
        }
    }
}
