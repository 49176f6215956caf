/*
 * Shows the group shop items from the server's shop info as text, one line each, with "> " before
 * the chosen one. Next moves the choice, and exchange sends the chosen item's id through
 * MyDanceGroupUI_Control. ChangeExchangeCount updates one item's use count and redraws.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// The group shop: items bought with contribution, some a limited number of times.
/// </summary>
public class MyDanceGroupUI_Shop : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UILabel m_LabelItems;

	private List<DanceGroupShopItemInfo> m_Items = new List<DanceGroupShopItemInfo>();
	private int m_nChoosed = 0;

	public void InitShopInfo(GameMsg_S2C_DanceGroupShopGetInfoResult rsp)
	{
		// The reply's own list is kept, and the choice goes back to the first item.
		m_Items = rsp.m_ListShopItem;
		m_nChoosed = 0;
		Refresh();
	}

	public void ChangeExchangeCount(uint id, ushort useCount)
	{
		DanceGroupShopItemInfo item = m_Items.Find(i => i.m_nId == id);
		if (item != null)
		{
			// An unknown id changes nothing and skips the redraw.
			item.m_nUseCount = useCount;
			Refresh();
		}
	}

	private void Refresh()
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		for (int i = 0; i < m_Items.Count; i++)
		{
			DanceGroupShopItemInfo item = m_Items[i];
			text.Append(i == m_nChoosed ? "> " : "  ").Append(item.m_nItemType).Append(" x").Append(item.m_nItemCount)
				.Append(" ").Append(item.m_nContribution);
			// A limit of 0 shows no count. With a limit, 2 used out of 5 shows " 2/5".
			if (item.m_nLimitCount > 0)
			{
				text.Append(" ").Append(item.m_nUseCount).Append("/").Append(item.m_nLimitCount);
			}
			text.Append("\n");
		}
		m_LabelItems.text = text.ToString();
	}

	void OnClickNextBtn()
	{
		if (m_Items.Count > 0)
		{
			m_nChoosed = (m_nChoosed + 1) % m_Items.Count;
			Refresh();
		}
	}

	void OnClickExchangeBtn()
	{
		// With an empty list, index 0 is not below the count of 0, so nothing is sent.
		if (m_nChoosed < m_Items.Count)
		{
			m_Control.RequestDanceGroupShopExchange(m_Items[m_nChoosed].m_nId);
		}
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
