/*
 * Shows one envelope's detail panel: sender, total amount with a currency icon, and a scrollable
 * list of recipients. The list items come from a cache that is created on first use and reset on
 * each show. The recipient with the largest amount is placed first and flagged as the leader row.
 * Init and the return button hide the panel.
 */
using UnityEngine;
using LoveDance.Client.Network.RedEnvelope;
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;

public class RedEnvelope_DetailCtrl : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_LabelFrom;

    [SerializeField]
    private UILabel m_LabelMoneyCount;


    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private GameObject m_Preb;

    [SerializeField]
    private UISprite m_SprMoneyIcon;

    private DragpanelItemCache<RedEnvelope_DetailItem> m_ItemCache;
    private DragpanelItemCache<RedEnvelope_DetailItem> ItemCache
    {
        get
        {
            // The cache is built on first access, after serialized fields are assigned.
            if (null == m_ItemCache)
                m_ItemCache = new DragpanelItemCache<RedEnvelope_DetailItem>(m_Preb, m_SimpleGrid);
            return m_ItemCache;
        }
    }

    public void Init()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowDetail(GameMsg_S2C_GetRedEnvelopeDetailResult msg)
    {
        this.gameObject.SetActive(true);
        string szMoney = GetMoney((Money_Type)msg.m_MoneyType);
        m_LabelFrom.text = CheckSenderName(msg.m_strSenderName);
        // The trailing spaces add to the printed width that SetMoneyIcon measures to place the
        // icon.
        m_LabelMoneyCount.text = SystemTips.GetTipsContent("RedEnvelope_MoneyAmount", new string[] { string.Empty, msg.m_MontyAmount.ToString() + "     " });
        SetMoneyIcon(szMoney);
        // Reset before occupying items, so rows from a previous detail are reused rather than
        // added.
        ItemCache.ResetCache();
        List<RedEnvelope_PlayerDetailInfo> listInfo = GetSortList(msg.m_ListPlayerDetailInfo);
        for (int i = 0; i < listInfo.Count; ++i)
        {
            RedEnvelope_DetailItem occupyItem = ItemCache.OccupyItem();
            // A null item from the cache is skipped, so that recipient gets no row.
            if (null != occupyItem)
            {
                occupyItem.InitItem(listInfo[i], i == 0, szMoney);
            }
        }
    }

    public void SetMoneyIcon(string spriteName)
    {
        m_SprMoneyIcon.spriteName = spriteName;
        m_SprMoneyIcon.transform.localScale = GlobalFunc.SpriteScale(m_SprMoneyIcon.atlas, spriteName);
        // Printed text width times the label's x scale gives its on-screen width; for example,
        // width 100 and icon scale 20 give an offset of 40 to the right and 1 unit up.
        float strWidth = m_LabelMoneyCount.font.CalculatePrintedSize(m_LabelMoneyCount.text, m_LabelMoneyCount.supportEncoding, m_LabelMoneyCount.symbolStyle).x * m_LabelMoneyCount.transform.localScale.x;
        float offset = (strWidth - m_SprMoneyIcon.transform.localScale.x) / 2;
        m_SprMoneyIcon.transform.localPosition = m_LabelMoneyCount.transform.localPosition + offset * Vector3.right + Vector3.up;
    }

    private List<RedEnvelope_PlayerDetailInfo> GetSortList(List<RedEnvelope_PlayerDetailInfo> list)
    {
        List<RedEnvelope_PlayerDetailInfo> newList = new List<RedEnvelope_PlayerDetailInfo>();
        RedEnvelope_PlayerDetailInfo maxOne = null;
        if (list.Count > 0)
        {
            maxOne = list[0];
            for (int i = 0; i < list.Count; ++i)
            {
                // The strict comparison keeps the earliest of tied maxima: amounts [3,7,7,2] give
                // [7 (index 1),3,7,2].
                if (maxOne.m_MoneyAmount < list[i].m_MoneyAmount)
                {
                    maxOne = list[i];
                }
            }
        }
        if (null != maxOne)
        {
            // Removes the top entry from the passed-in list itself before appending the rest in
            // their original order; an empty list yields an empty result.
            list.Remove(maxOne);
            newList.Add(maxOne);
        }

        newList.AddRange(list);

        return newList;
    }

    private void OnClickReturn()
    {
        Init();
    }

    private string GetMoney(Money_Type moneyType)
    {
        // Gold coin and MB each map to their own icon sprite; any other money type uses the third
        // sprite.
        if (moneyType == Money_Type.GoldCoin)
            return "shangcheng_quan";
        else if (moneyType == Money_Type.MB)
            return "shangcheng_M";
        return "shangcheng_M_bd";
    }

    private string CheckSenderName(string senderName)
    {
        if (string.IsNullOrEmpty(senderName))
            return SystemTips.GetTipsContent("RedEnvelope_NoName");
        return senderName;
    }
}
