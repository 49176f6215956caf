/*
 * Rebuilds the exchange rows from LuckDrawData.m_LuckExchangeItemList. The cache is reset, one
 * item is taken per entry and initialised with the exchange panel, and then the scroll position is
 * reset. An entry whose occupied item is null gets no row.
 */
using UnityEngine;
using LoveDance.Client.Logic.LuckDraw;

public class LuckDrawUI_ExchangeList : MonoBehaviour
{
    [SerializeField] private LuckDrawUI_Exchange m_Control;
    [SerializeField] private UIDraggablePanel m_ParentPanel;
    [SerializeField] private UISimpleGrid m_ItemGrid;
    [SerializeField] private GameObject m_Preb;
    private DragpanelItemCache<LuckDrawUI_ExchangeItem> m_ItemCache;

    public void InitItemList()
    {
        if (m_ItemCache == null)
        {
            // The cache is created lazily on the first call and reused afterwards.
            m_ItemCache = new DragpanelItemCache<LuckDrawUI_ExchangeItem>(m_Preb, m_ItemGrid);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; i < LuckDrawData.m_LuckExchangeItemList.Count; i++)
        {
            LuckDrawUI_ExchangeItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitExchaneItem(LuckDrawData.m_LuckExchangeItemList[i], m_Control);
            }
        }
        m_ParentPanel.ResetPosition();
    }
}
