/*
 * One row of the exchange list. It shows the m_LwCoin cost and the reward icon, and stores the row
 * index and info that a click sends through the exchange panel.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Network.LuckDraw;

public class LuckDrawUI_ExchangeItem : DragpanelItem
{
    [SerializeField] private UILabel m_PointCount;
    [SerializeField] private GlobUI_GoodsItem m_ItemIcon;
    [SerializeField] private UIButtonMessage m_Button;
    [SerializeField] private UIDragPanelContents m_DragContent;
    private LuckDrawUI_Exchange m_Control;
    public LuckExchangeItem m_ItemInfo;
    public int m_ItemIndex;

    /// <summary>
    /// The icon is set only for a positive item id; otherwise it is left untouched. The button is
    /// enabled only when the held exchange item count covers the cost: a cost of 50 with 30 held
    /// disables it, and 50 held enables it. With no main player the count is 0, so any positive
    /// cost disables the button. If m_Button has no UIImageButton, its state is not changed.
    /// </summary>
    public void InitExchaneItem(LuckExchangeItem info, LuckDrawUI_Exchange control)
    {
        m_Control = control;
        m_PointCount.text = info.m_LwCoin.ToString();
        if (info.m_LuckExchangeItem.m_nItemID > 0)
        {
            m_ItemIcon.InitGlobItem(info.m_LuckExchangeItem.m_nItemID, info.m_LuckExchangeItem.m_nCount, info.m_LuckExchangeItem.m_nMatune);
        }
        UIImageButton btn = m_Button.GetComponent<UIImageButton>();
        if (btn != null)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            uint allCount = 0;
            if (mainPlayer != null)
            {
                allCount = (uint)mainPlayer.RoleItem.GetAllItemTotalCount(LuckDrawData.m_ExchangeId);
            }
            else
            {
                Debug.LogError("LuckDrawUI_ExchangeItem InitExchaneItem, NewPlayer can not be null.");
            }
            if (info.m_LwCoin > allCount)
            {
                btn.isEnabled = false;
            }
            else
            {
                btn.isEnabled = true;
            }
        }
        m_ItemIndex = info.m_ItemIndex;
        m_ItemInfo = info;
    }

    /// <summary>
    /// m_Control is null until InitExchaneItem runs, so a click before that does nothing.
    /// </summary>
    private void OnClickExchangeItem()
    {
        if (m_Control != null)
        {
            m_Control.RequestExchange(m_ItemIndex);
        }
    }
}
