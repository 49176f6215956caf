using UnityEngine;

/// <summary>
/// The arrows beside a dragged list: each shows while the list can still be dragged that way (read
/// from the list's scroll bar).
/// </summary>
public class UIDragPanelDirectionCtrl : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_Panel;
    [SerializeField]
    private GameObject m_ArrowBegin;
    [SerializeField]
    private GameObject m_ArrowEnd;

    public void Refresh()
    {
        UIScrollBar bar = m_Panel != null ? (m_Panel.verticalScrollBar ?? m_Panel.horizontalScrollBar) : null;
        bool canScroll = bar != null && bar.barSize < 1f;
        m_ArrowBegin.SetActive(canScroll && bar.scrollValue > 0.01f);
        m_ArrowEnd.SetActive(canScroll && bar.scrollValue < 0.99f);
    }
}
