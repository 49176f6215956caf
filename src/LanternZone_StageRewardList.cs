/*
 * Fills the stage reward strip with regular items first, then lantern pieces, then a single money
 * entry when money is nonzero, reusing pooled goods items and resetting the scroll position at the
 * end.
 */
using System.Collections.Generic;

using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;

using UnityEngine;

public class LanternZone_StageRewardList : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;

	[SerializeField]
	private UISimpleGrid m_RewardsGrid;

	[SerializeField]
	private GameObject m_Preb;

	private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

	public void InitItemList(List<RewardItemElem> itemList, List<LanternPieceRewardInfo> pieceList, int money)
	{
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
		}
		// Resetting the cache reuses the items shown for the previous stage.
		m_ItemCache.ResetCache();

		for (int i = 0; i < itemList.Count; ++i)
		{
			GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
			if (goodsItem != null)
			{
				goodsItem.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
			}
		}

		for (int i = 0; i < pieceList.Count; ++i)
		{
			// Pieces that LanternData does not know are skipped without taking a pooled slot.
			LanternPieceInfo pieceInfo = LanternData.GetPieceInfoByIndex(pieceList[i].m_PieceIndex);
			if (pieceInfo != null)
			{
				GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
				if (goodsItem != null)
				{
					goodsItem.InitGlobItem(pieceInfo.m_PieceIconName, pieceInfo.m_PieceName, pieceList[i].m_PieceCount);
				}
			}
		}

		// A money value of 0 adds no entry.
		if (money != 0)
		{
			GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
			if (goodsItem != null)
			{
				goodsItem.InitMoney(money);
			}
		}

		// Scrolls back to the start after the items change.
		m_ParentPanel.ResetPosition();
	}
}
