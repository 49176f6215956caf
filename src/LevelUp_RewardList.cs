/*
 * Shows one row of reward goods in a grid and reuses pooled item objects between shows.
 * CreateRewardItems takes items from the pool in order: money, then bind coin, then listed items.
 * It counts what it shows, and GetHeight turns that count into the row height for the parent
 * layout. ResetItems hides the pool and rewinds both counters.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;
using UnityEngine;

public class LevelUp_RewardList : MonoBehaviour
{
	[SerializeField]
	private GlobUI_GoodsItem m_PreItem;

	[SerializeField]
	private UILabel m_txtTitle;

	[SerializeField]
	private UISimpleGrid m_Grid;

	/// <summary>
	/// Every item this row creates is flagged as a VIP reward when this is set.
	/// </summary>
	[SerializeField]
	private bool m_isVIPLine;

	/// <summary>
	/// Number of items shown, read by GetHeight to work out the row count.
	/// </summary>
	private int m_nItemCount;

	/// <summary>
	/// Next pool slot that CreateGoodsItem hands out.
	/// </summary>
	private int m_nIndex;

	private List<GlobUI_GoodsItem> m_ListItems = new List<GlobUI_GoodsItem>();

	public void SetTitle(string strTitle)
	{
		if (null != this.m_txtTitle)
		{
			this.m_txtTitle.text = strTitle;
		}
	}

	public void CreateRewardItems(List<RewardItemElem> listItems, int nMoney, int nMCoin, string strTitle)
	{
		// An empty item list shows nothing, even when money or bind coin is non-zero.
		if (listItems.Count == 0)
		{
			Debug.Log("[Info]List Items Count == 0");
		}
		else
		{
			GlobUI_GoodsItem globUI_GoodsItem = null;
			if (null != this.m_txtTitle)
			{
				this.m_txtTitle.text = strTitle;
			}
			if (nMoney != 0)
			{
				globUI_GoodsItem = this.CreateGoodsItem();
				globUI_GoodsItem.IsVipReward = this.m_isVIPLine;
				globUI_GoodsItem.InitMoney(nMoney);
				this.m_nItemCount++;
			}
			if (nMCoin != 0)
			{
				globUI_GoodsItem = this.CreateGoodsItem();
				globUI_GoodsItem.IsVipReward = this.m_isVIPLine;
				globUI_GoodsItem.InitMbindcoin(nMCoin);
				this.m_nItemCount++;
			}
			for (int i = 0; i < listItems.Count; i++)
			{
				globUI_GoodsItem = this.CreateGoodsItem();
				globUI_GoodsItem.IsVipReward = this.m_isVIPLine;
				globUI_GoodsItem.InitGlobItem(listItems[i].m_nItemID, listItems[i].m_nCount, listItems[i].m_nMatune);
			}
			this.m_nItemCount += listItems.Count;
		}
	}

	public void ResetItems()
	{
		for (int i = 0; i < this.m_ListItems.Count; i++)
		{
			this.m_ListItems[i].gameObject.SetActive(false);
		}
		this.m_nItemCount = 0;
		this.m_nIndex = 0;
	}

	/// <summary>
	/// Height is the grid's offset from the row top, plus one cell per extra row, plus half an
	/// item. Example: 7 items at 4 per line gives 2 rows, so with grid y -40, cell 100 and item 80
	/// the height is 40 + 100 + 40 = 180. MaxPerLine 0 is treated as a single row.
	/// </summary>
	public float GetHeight()
	{
		float itemHeight = this.m_PreItem.GetHeight();
		float height = Mathf.Abs(this.m_Grid.transform.localPosition.y);
		float rows = 1f;
		if (this.m_Grid.MaxPerLine != 0)
		{
			rows = (float)Math.Ceiling((double)this.m_nItemCount / this.m_Grid.MaxPerLine);
		}
		height += this.m_Grid.CellHeight * (rows - 1f) + itemHeight / 2f;
		return height;
	}

	/// <summary>
	/// Reuses the pooled object at m_nIndex or, once the pool is exhausted, clones the prefab item,
	/// adds it to the grid and applies the font.
	/// </summary>
	private GlobUI_GoodsItem CreateGoodsItem()
	{
		GlobUI_GoodsItem globUI_GoodsItem = null;
		if (this.m_nIndex >= this.m_ListItems.Count)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.m_PreItem.gameObject) as GameObject;
			globUI_GoodsItem = gameObject.GetComponent<GlobUI_GoodsItem>();
			this.m_ListItems.Add(globUI_GoodsItem);
			this.m_Grid.AddItemToGrid(gameObject);
			GlobalFunc.SetFont(gameObject);
		}
		else
		{
			globUI_GoodsItem = this.m_ListItems[this.m_nIndex];
		}
		globUI_GoodsItem.gameObject.SetActive(true);
		this.m_nIndex++;
		return globUI_GoodsItem;
	}
}
