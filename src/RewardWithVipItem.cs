/*
 * Fills one reward row of the VIP reward window with a content label and a grid of goods widgets
 * for items, money, bound money and numerical rewards. SetRewardItem first counts the cells the
 * grid will hold and turns that into a number of rows. It reports that height plus a fixed margin
 * to the owning RewardWithVipUIControl, which uses it to lower the position of the next row.
 * InitItemList then takes pooled widgets from a cache and fills them in order: items, money, bind
 * money, then numerical rewards. Every widget is marked as a VIP reward when the reward type is
 * above zero.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

public class RewardWithVipItem : DragpanelItem 
{
	[SerializeField]
	private UILabel	m_LabelContent;
	
	[SerializeField]
	private UISimpleGrid			m_SimpleGrid;
	
	[SerializeField]
	private GameObject				m_GoItemPrefab;	
	
    private RewardWithVipUIControl   m_Control;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
	
	public void SetRewardItem(RewardItemAndMoney rewardInfo, string content, RewardWithVipUIControl control)
	{
        m_Control = control;
		
		m_LabelContent.text = content;
		
		// The count feeds only the height calculation: money and bind money each add one cell when
		// positive, and each numerical entry adds one.
		int itemCount = rewardInfo.m_ListRewardItems.Count;

		if (rewardInfo.m_nMoney > 0)
        {
            itemCount++;
        }

        if (rewardInfo.m_nBindMoney > 0)
        {
            itemCount++;
        }
	    
        if (rewardInfo.m_DicNumericalReward != null && rewardInfo.m_DicNumericalReward.Count > 0)
        {
            itemCount += rewardInfo.m_DicNumericalReward.Count;
        }
		
		// Ceiling division: 7 cells with MaxPerLine 4 gives 1, and the remainder 3 adds a line for
		// 2; zero cells gives 0 lines.
		int lineCount = itemCount / m_SimpleGrid.MaxPerLine;
		if (itemCount % m_SimpleGrid.MaxPerLine != 0)
		{
			lineCount += 1;
		}
        
		// Only y is read by the control, which subtracts it from its running position; for
		// example, 2 lines with CellHeight 80 gives 160 plus 50, so the next row moves down 210.
		Vector3 posOffset = new Vector3(0.0f, lineCount * m_SimpleGrid.CellHeight, 0.0f);
        posOffset.y += 50.0f;
        // The control has already placed this row before calling SetRewardItem, so this offset
        // only affects where the following row goes.
        m_Control.SetItemRewardPos(posOffset);
			
		InitItemList(rewardInfo.m_ListRewardItems, rewardInfo.m_nMoney, rewardInfo.m_nBindMoney, rewardInfo.m_nRewardType, rewardInfo.m_DicNumericalReward);
	}
	
	/// <summary>
	/// Passes null for the numerical rewards, so the dictionary loop in the full overload is
	/// skipped.
	/// </summary>
	private void InitItemList(List<RewardItemElem> itemList, int money, int bindMoney, byte rewardType)
	{
		InitItemList(itemList, money, bindMoney, rewardType, null);
	}
	
	private void InitItemList(List<RewardItemElem> itemList, int money, int bindMoney, byte rewardType, Dictionary < ItemNumerical_Type, int > numItems)
	{
        // The cache is created on the first fill and kept for later calls; it is reset each time
        // before widgets are occupied.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoItemPrefab, m_SimpleGrid);
        }

        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem widget = m_ItemCache.OccupyItem();
            // When OccupyItem returns null, the entry is skipped.
            if (widget != null)
            {
                widget.InitGlobItem(itemList[i].m_nItemID
                                                 , itemList[i].m_nCount
                                                 , itemList[i].m_nMatune);

                if (rewardType > 0)
                {
                    widget.IsVipReward = true;
                }
                else
                {
                    widget.IsVipReward = false;
                }
            }
        }

        if (money != 0)
        {
            GlobUI_GoodsItem widget = m_ItemCache.OccupyItem();
            if (widget != null)
            {
                widget.InitMoney(money);

                if (rewardType > 0)
                {
                    widget.IsVipReward = true;
                }
                else
                {
                    widget.IsVipReward = false;
                }
            }
        }

        if (bindMoney != 0)
        {
            GlobUI_GoodsItem widget = m_ItemCache.OccupyItem();
            if (widget != null)
            {
                widget.InitMbindcoin(bindMoney);

                if (rewardType > 0)
                {
                    widget.IsVipReward = true;
                }
                else
                {
                    widget.IsVipReward = false;
                }
            }
        }

        if (numItems != null)
        {
            foreach (var onepair in numItems)
            {
                GlobUI_GoodsItem globItem = m_ItemCache.OccupyItem();
			    // Numerical rewards use the common UI atlas as the third argument, in the place
			    // where item rewards pass m_nMatune.
			    globItem.InitGlobItem(onepair.Key, onepair.Value, CommonUI.AtlasCommonUIPic);

			    if (rewardType > 0)
			    {
			        globItem.IsVipReward = true;
			    }
			    else
			    {
			        globItem.IsVipReward = false;
			    }
            }
		}
	}
}
