/*
 * Asks MallSpecialUI_Control for auction pages and draws the result. InitAuction requests the
 * first page of all goods, a search requests the first page for its keywords, and the reply comes
 * back through ShowAuctionPage. Rows come from a DragpanelItemCache that is made on first use and
 * reset for each page. The page label shows a one-based page number over the total page count.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;

/// <summary>
/// The special mall's auction: a page of its goods, all of them or those found by a search.
/// </summary>
public class MallSpecialUI_Auction : MonoBehaviour
{
    [SerializeField]
    private MallSpecialUI_Control m_Control;

    [SerializeField]
    private MallSpecialUI_Search m_Search;

    [SerializeField]
    private UISimpleGrid m_Grid;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private UILabel m_Page;

    /// <summary>
    /// Sent as the page size with every request, and also used to cap the rows drawn and to count
    /// the pages.
    /// </summary>
    [SerializeField]
    private int m_PerPageCount = 4;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;

    public void InitAuction()
    {
        m_Control.RequestAuctionPage(false, string.Empty, 0, m_PerPageCount);
    }

    public void RequestSearchItem(string keywords)
    {
        m_Control.RequestAuctionPage(true, keywords, 0, m_PerPageCount);
    }

    /// <summary>
    /// As in the other sales, a search that finds nothing keeps the page shown and only says so.
    /// </summary>
    public void ShowAuctionPage(bool isSearch, string keywords, ushort page, ushort totle, List<RewardItemElem> itemList)
    {
        if (isSearch && itemList.Count == 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SpecialMall_SearchNull"));
            return;
        }
        // The search panel closes only for a non-search page or a search that found items.
        m_Search.gameObject.SetActive(false);

        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_Grid);
        }
        m_ItemCache.ResetCache();
        // Stops at m_PerPageCount rows even if the server sends more items.
        for (int i = 0; i < itemList.Count && i < m_PerPageCount; i++)
        {
            m_ItemCache.OccupyItem().InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
        }

        // Ceiling division: 9 items at 4 per page gives (9+3)/4 = 3 pages. 0 items gives 0, which
        // is shown as 1, so an empty first page reads page 1 of 1.
        int totlePage = (totle + m_PerPageCount - 1) / m_PerPageCount;
        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page + 1).ToString(), (totlePage > 0 ? totlePage : 1).ToString() });
    }

    void OnClickCloseBtn()
    {
        // Closing returns to the special mall's entrance.
        m_Control.ShowEntrance();
    }

    void OnClickSearchBtn()
    {
        m_Search.gameObject.SetActive(true);
        m_Search.InitSearch(MallSpecialSearchType.Auction);
    }
}
