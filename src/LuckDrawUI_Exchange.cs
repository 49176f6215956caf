/*
 * Exchange subpanel. RefreshExchangeInfo writes the balance line and rebuilds the list. Row clicks
 * reach RequestExchange, which passes the index to the control window, and that window sends the
 * request and handles the reply. Closing only deactivates the object; the control window
 * reactivates and refreshes it.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Network;
using LoveDance.Client.Network.LuckDraw;

public class LuckDrawUI_Exchange : MonoBehaviour
{
    [SerializeField] private LuckDrawUI_Control m_Control;
    [SerializeField] private LuckDrawUI_ExchangeList m_ExchangeList;
    [SerializeField] private UILabel m_CoinCount;
    public void RefreshExchangeInfo()
    {
        SetInfo();
        m_ExchangeList.InitItemList();
    }

    public void RequestExchange(int index)
    {
        m_Control.RequestExchangeReward(index);
    }

    /// <summary>
    /// With no main player the count stays 0 and the label is still written. If the exchange item
    /// is not in the item table, its name is empty. The tip is filled with the name and then the
    /// count.
    /// </summary>
    private void SetInfo()
    {
        uint allCount = 0;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer!=null)
        {
            allCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(LuckDrawData.m_ExchangeId);
        }
        else
        {
            Debug.LogError("LuckDrawUI_Exchange SetInfo, NewPlayer can not be null.");
        }
        string tips = string.Empty;
        CItemInfo cardInfo = ItemDataMgr.GetByID(LuckDrawData.m_ExchangeId);
        if (cardInfo != null)
        {
            tips = cardInfo.m_strName;
        }
        m_CoinCount.text = SystemTips.GetTipsContent("LuckDraw_Exchange", string.Empty, tips, allCount.ToString());
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
