/*
 * Fills one row of the lucky-draw record list with two labels. The first gives the winner's name,
 * led by a VIP icon when their VIP level is above zero. The second is a line colored by prize tier
 * that names the prize and gives its amount or duration. SetRecordInfo fills both labels from one
 * record.
 */
using UnityEngine;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.LuckDraw;

public class LuckDrawUI_RecordItem : DragpanelItem {

    [SerializeField]
    private UILabel m_LabelRole;

    [SerializeField]
    private UILabel m_LabelReward;

    [SerializeField]
    private UISprite m_SpriteVip;

	// Use this for initialization
	void Start () {
	
	}

    public void SetRecordInfo(LuckDrawRecordInfo recordInfo)
    {
        SetRoleInfo(recordInfo);
        SetRewardContent(recordInfo);
    }

    private void SetRoleInfo(LuckDrawRecordInfo recordInfo)
    {
        bool bHasVip = recordInfo.m_nVipLevel > 0 ? true : false;
        m_SpriteVip.gameObject.SetActive(bHasVip);

        // The label starts half the icon's width to the left of the icon's x and moves right by
        // one full width when the icon shows. E.g. with the icon at x 10 and width 20, the label x
        // is 0 without VIP and 20 with it.
        Vector3 vLabelPos = m_LabelRole.transform.localPosition;
        vLabelPos.x = m_SpriteVip.transform.localPosition.x;
        vLabelPos.x -= m_SpriteVip.transform.localScale.x / 2;
        if (bHasVip)
        {
            // The icon sprite is chosen by VIP level; MakePixelPerfect resizes it to that sprite,
            // and the shift below uses the resized width.
            m_SpriteVip.spriteName = VIPData.GetVIPSpriteName(true, (ushort)recordInfo.m_nVipLevel);
            m_SpriteVip.MakePixelPerfect();

            vLabelPos.x += m_SpriteVip.transform.localScale.x;
        }
        m_LabelRole.transform.localPosition = vLabelPos;       

        m_LabelRole.text = SystemTips.GetTipsContent("LuckDraw_RecordRole", string.Empty, recordInfo.m_RoleName);
    }

    private void SetRewardContent(LuckDrawRecordInfo recordInfo)
    {
        string content = GetRewardContent(recordInfo);
        m_LabelReward.text = content;
    }

    private string GetRewardContent(LuckDrawRecordInfo recordInfo)
    {
        string rewardContent = string.Empty;
        // A null record or prize gives an empty string. Prize types other than item and money
        // leave name and count empty but are still formatted into the template.
        if (recordInfo != null && recordInfo.m_PrizeItem != null)
        {
            string itemName = string.Empty;
            string itemCount = string.Empty;
            if (recordInfo.m_PrizeItem.m_nType == ELuckDrawPrizeType.Item)
            {
                LuckDrawItemPrize prize = recordInfo.m_PrizeItem as LuckDrawItemPrize;

                CItemInfo itemInfo = ItemDataMgr.GetByID(prize.m_ItemElem.m_nItemID);
                if (itemInfo != null)
                {
                    itemName = itemInfo.m_strName;
                    itemCount = GetItemCount(itemInfo, prize.m_ItemElem.m_nCount, prize.m_ItemElem.m_nMatune);
                }
            }
            else if (recordInfo.m_PrizeItem.m_nType == ELuckDrawPrizeType.Money)
            {
                LuckDrawMoneyPrize prize = recordInfo.m_PrizeItem as LuckDrawMoneyPrize;
                if (prize != null)
                {
                    itemName = GetMoneyName((Money_Type)prize.m_nCurrencyType);
                    // Money amounts show as X followed by the number, e.g. X500.
                    itemCount = "X" + prize.m_nAmount;
                }
            }

            // The prize tier's color is encoded for NGUI markup and passed to the template as its
            // first argument.
            string colorName = NGUITools.EncodeColor(LuckDrawData.GetColorByType(recordInfo.m_PrizeItem.m_DrawItemType));
            rewardContent = SystemTips.GetTipsContent("LuckDraw_RecordGet", string.Empty, colorName, itemName, itemCount);
        }

        return rewardContent;
    }

    private string GetMoneyName(Money_Type moneyType)
    {
        // Only GoldCoin, MB and MBbind have names; any other currency gives an empty string.
        if (moneyType == Money_Type.GoldCoin)
            return SystemTips.GetTipsContent("Goods_Gold");
        else if (moneyType == Money_Type.MB)
            return SystemTips.GetTipsContent("Goods_Mcoin");
        else if (moneyType == Money_Type.MBbind)
            return SystemTips.GetTipsContent("Goods_MbindCoin");

        return string.Empty;
    }

    private string GetItemCount(CItemInfo itemInfo, ushort itemCount, int validTime)
    {
        string itemCountContent = string.Empty;

        // Expandable items show their count with a unit. Otherwise validTime is in seconds: 0
        // means the item's own default m_nMatune, -1 means forever, and any other negative value
        // gives an empty string.
        if (itemInfo.IsExpandable())
        {
            itemCountContent = itemCount + SystemTips.GetTipsContent("ItemBag_Unit");
        }
        else if (validTime >= 0)
        {
            if (validTime == 0)
                validTime = itemInfo.m_nMatune;

            // E.g. 90000 s is 1 day 1 hour and shows days and hours; 5400 s has no full day and
            // shows 1 hour 30 minutes.
            int day = validTime / 86400;
            int hour = (validTime % 86400) / 3600;
            int minute = (validTime % 3600) / 60;

            if (day > 0)
            {
                itemCountContent = day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
            }
            else
            {
                itemCountContent = hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
            }
        }
        else if (validTime == -1)
        {
            itemCountContent = SystemTips.GetTipsContent("ItemBag_Forever");
        }

        return itemCountContent;
    }

}
