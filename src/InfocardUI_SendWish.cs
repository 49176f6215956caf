/*
 * A send-wish dialog. InitInfo shows the target player and the first good in goodMap with its
 * discounted price, and turns on up to three price-type toggles. OnExpTypeChoose switches
 * m_SendItem to the map entry for the chosen type. OnClickSendBtn sends a
 * GameMsg_C2S_SendFriendDesire with that good and the typed words, then hides the dialog, and
 * closing the dialog releases the icon.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.Friend;

public class InfocardUI_SendWish : MonoBehaviour
{
	[SerializeField]
	private UILabel m_PlayerName;
	[SerializeField]
	private UITexture m_ItemIcon;
	[SerializeField]
	private UILabel m_ItemName;
	[SerializeField]
	private UILabel m_ItemPrice;
	[SerializeField]
	private UIInput m_SendWords;
	[SerializeField]
	private List<InfocardUI_SendWishExpType> m_ExpTypes;

    private uint m_PlayerId;
    private MallGood m_SendItem;
    private XQHashtable m_SendItemMap;

	void LoadIconFinish(string strIcon)
	{
		Texture tex = IconLoader.GetTexture(strIcon);
		if (tex != null)
		{
			if (m_ItemIcon != null)
			{
                m_ItemIcon.mainTexture = tex;
                Vector3 scale = CommonFunc.GetTextureScale(tex);
                m_ItemIcon.transform.localScale = scale;
            }
		}
		else
		{
            Debug.Log("InfocardUI_SendWish LoadIconFinish,there is no Icon: " + strIcon);
		}
	}

    public void InitInfo(PlayerCardInfo playerInfo, MallGood good, XQHashtable goodMap)
    {
        //显示玩家信息
        m_PlayerId = playerInfo.m_nRoleID;
        m_PlayerName.text = playerInfo.m_strName;

        //显示道具信息
        m_SendItemMap = goodMap;
        m_SendItem = MallBase.GetFirstGood(m_SendItemMap);
        // If the map is empty or its first good is invalid, no item field is updated and the
        // labels keep their earlier values.
        if (m_SendItem != null && m_SendItem.IsValid() && m_SendItemMap != null && m_SendItemMap.Count > 0)
        {
            IconLoader.LoadTextureAsync(m_SendItem.m_ItemInfo.m_strIcon, LoadIconFinish);
            m_ItemName.text = m_SendItem.m_ItemInfo.m_strName;
			// The price is price times discount divided by 100; for example, price 150 with
			// discount 80 shows 120.
			m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();

            //设置符号
			for (int i = m_ExpTypes.Count, j = 0; j < i; j++)
			{
				m_ExpTypes[j].gameObject.SetActive(false);
			}

            //设置Label属性
            List<string> numLabels = MallUtil.GetNumsLabel(good);
            int index = 0;
            // Slots are filled in the order diamond, hard, hand, quick, and at most three are
            // used. For example, prices (0, 5, 0, 8) give slot 0 eHard with label 1 and slot 1
            // eQuick with label 3.
            if (good.m_nPrice > 0 && index < 3)
            {
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MallPriceType.eDiamond;
                m_ExpTypes[index].SetLabel(numLabels[0]);
                index++;
            }
            if (good.m_nPrice1 > 0 && index < 3)
            {
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MallPriceType.eHard;
                m_ExpTypes[index].SetLabel(numLabels[1]);
                index++;
            }
            if (good.m_nPrice2 > 0 && index < 3)
            {
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MallPriceType.eHand;
                m_ExpTypes[index].SetLabel(numLabels[2]);
                index++;
            }
            if (good.m_nPrice3 > 0 && index < 3)
            {
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MallPriceType.eQuick;
                m_ExpTypes[index].SetLabel(numLabels[3]);
                index++;
            }

			// The first toggle is checked with no animation, whichever type it holds.
			m_ExpTypes[0].GetComponent<UICheckboxExtern>().CheckedInstantly = true;
        }
    }

	void OnExpTypeChoose(GameObject go)
	{
		if(go != null && m_SendItemMap != null)
		{
			InfocardUI_SendWishExpType expType = go.GetComponent<InfocardUI_SendWishExpType>();
			if(expType != null)
			{
				byte key = expType.Type;
				// The map is keyed by the price-type byte. A missing key leaves m_SendItem
				// unchanged. A present key replaces it, but the price label changes only when the
				// new good is valid and its m_nIndexInMap matches the key.
				if(m_SendItemMap.Contains(key))
				{
					MallGood newgood = (MallGood)m_SendItemMap[key];
					m_SendItem = newgood;
					if(m_SendItem != null && m_SendItem.IsValid() && m_SendItem.m_nIndexInMap == key)
					{
						m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();
                    }
                }
            }
		}
	}

    void OnClickCloseBtn()
    {
        if (m_SendItem != null && m_SendItem.m_ItemInfo != null)
        {
            // Releases the icon of the good currently selected.
            IconLoader.ReleaseTexture(m_SendItem.m_ItemInfo.m_strIcon, LoadIconFinish);
        }
        gameObject.SetActive(false);
    }

    void OnClickSendBtn()
    {
        // Without a selected good or a nonzero player id, the click is ignored and the dialog
        // stays open.
        if (m_SendItem != null && m_PlayerId > 0)
        {
            //发送网络请求到对方
            GameMsg_C2S_SendFriendDesire msg = new GameMsg_C2S_SendFriendDesire();
            msg.m_nFriendRoleID = m_PlayerId;
            msg.AddGood(MallUtil.TransGoodToPeddle(m_SendItem));
            msg.m_strInfo = m_SendWords.text;
            NetworkMgr.SendMsg(msg);
			gameObject.SetActive(false);
        }
    }
}
