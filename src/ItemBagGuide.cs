/*
 * Steps the player through the item bag and storage guide as a numbered sequence of
 * ItemBagGuideStep values. StartGuide begins at BagBegin, and each continue from the function
 * guide moves to the next enum value and shows it. A step is shown as plain tips, an arrow on a
 * node or a finger over a screen rectangle, while the move and long-press steps are broadcast for
 * other listeners to show. Reaching Max or stopping detaches the function guide. Tip text is
 * looked up by the step's number, so the enum order sets both the sequence and the text.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Guide;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.Itembag;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using System.Collections.Generic;
using UnityEngine;

public class ItemBagGuide : MonoBehaviour, IFunctionHandler
{
	/// <summary>
	/// Order matters: OnGuideContinue adds one to the value and GetGuideTips uses the number in the
	/// tip key.
	/// </summary>
	public enum ItemBagGuideStep
	{
		None,
		BagBegin,
		Search,
		BagStartLongPress,
		MoveItemToStorage,
		CancelMove,
		BagArrangeFinish,
		SwitchToStorage,
		StorageBegin,
		ShowStorageCapacity,
		StorageStartLongPress,
		MoveItemToBag,
		StorageArrangeFinish,
		SwitchToBag,
		ShowHelp,
		Max
	}

	[SerializeField]
	private Transform m_GuideNodeBtnSearch;

	[SerializeField]
	private Transform m_GuideNodeStorageCapactiy;

	[SerializeField]
	private Transform m_GuideNodeBtnHelp;

	[SerializeField]
	private Transform m_GuideNodeBtnArrangeFinish;

	[SerializeField]
	private Transform m_GuideNodeBtnArrangeFinishTL;

	[SerializeField]
	private Transform m_GuideNodeBtnArrangeFinishBR;

	[SerializeField]
	private Transform m_GuideNodeSwitch;

	[SerializeField]
	private Transform m_GuideNodeSwitchTL;

	[SerializeField]
	private Transform m_GuideNodeSwitchBR;

	[SerializeField]
	private Camera m_MainCamera;

	[SerializeField]
	private Camera m_SecondCamera;

	/// <summary>
	/// Read by ItemBagGrid to detect the long-press step; None means no guide is running.
	/// </summary>
	[HideInInspector]
	public ItemBagGuide.ItemBagGuideStep mCurStep;

	/// <summary>
	/// Passed to every function guide call to say whether the player may stop the guide.
	/// </summary>
	private bool m_CanStop;

	/// <summary>
	/// Item type chosen by ItemBagGrid for the long-press step; StartGuide resets it to 0.
	/// </summary>
	public uint GuideItem
	{
		get;
		set;
	}

	/// <summary>
	/// Called back by the function guide; after ShowHelp this reaches Max and ends the guide.
	/// </summary>
	public void OnGuideContinue()
	{
		this.mCurStep++;
		this.NoticeShowGuide();
	}

	public void OnGuideStop()
	{
		this.EndGuide();
	}

	public void StartGuide(bool canStop)
	{
		this.m_CanStop = canStop;
		this.mCurStep = ItemBagGuide.ItemBagGuideStep.BagBegin;
		this.GuideItem = 0u;
		this.NoticeShowGuide();
	}

	public void EndGuide()
	{
		this.mCurStep = ItemBagGuide.ItemBagGuideStep.None;
		DynamicPrefabMgr.Instance.FunctionGuide.Detach();
	}

	/// <summary>
	/// Returns true only when the player has not finished the bag guide, the dress step of the
	/// new-player guide is not running, and at least one item can be moved. The movable test is the
	/// same one ItemBagGrid uses to pick the long-press target.
	/// </summary>
	public bool NeedGuideItemBag()
	{
		bool flag = false;
		if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
		{
			flag = !CommonLogicData.MainPlayer.RoleAttr.HasFinishItemBagGuide();
		}
		if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
		{
			flag = false;
		}
		// flag stays true only if at least one item is movable.
		if (flag)
		{
			flag = false;
			List<CItemBase> filterItems = this.GetFilterItems();
			for (int i = 0; i < filterItems.Count; i++)
			{
				if (this.CanMoveItem(filterItems[i]))
				{
					flag = true;
					break;
				}
			}
		}
		return flag;
	}

	private void NoticeShowGuide()
	{
		if (this.mCurStep == ItemBagGuide.ItemBagGuideStep.BagBegin || this.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageBegin)
		{
			this.ShowGuide();
		}
		else if (this.mCurStep == ItemBagGuide.ItemBagGuideStep.Search)
		{
			bool flag = false;
			if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
			{
				flag = CommonLogicData.MainPlayer.RoleAttr.HasFinishItemBagGuide();
			}
			// Reports the guide as finished to the server once the Search step is reached, unless
			// the role already has it marked.
			if (!flag)
			{
				GameMsg_C2S_RequestGuideFinish msg = new GameMsg_C2S_RequestGuideFinish
				{
					mGuideType = 2u
				};
				NetworkMgr.SendMsg(msg);
			}
			this.ShowGuideWithArrow(this.m_GuideNodeBtnSearch, GuideArrowDir.R2L, GameLayer.UI);
		}
		else if (this.mCurStep == ItemBagGuide.ItemBagGuideStep.SwitchToStorage || this.mCurStep == ItemBagGuide.ItemBagGuideStep.SwitchToBag)
		{
			// Converts the corner nodes to screen points to bound the finger area; the arrange
			// button steps use the second camera instead.
			Vector3 point = this.m_MainCamera.WorldToScreenPoint(this.m_GuideNodeSwitchTL.position);
			Vector3 point2 = this.m_MainCamera.WorldToScreenPoint(this.m_GuideNodeSwitchBR.position);
			this.ShowGuideWithFinger(this.m_GuideNodeSwitch, point, point2, GuideArrowDir.R2L, GameLayer.UI);
		}
		else if (this.mCurStep == ItemBagGuide.ItemBagGuideStep.BagArrangeFinish || this.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageArrangeFinish)
		{
			Vector3 point3 = this.m_SecondCamera.WorldToScreenPoint(this.m_GuideNodeBtnArrangeFinishTL.position);
			Vector3 point4 = this.m_SecondCamera.WorldToScreenPoint(this.m_GuideNodeBtnArrangeFinishBR.position);
			this.ShowGuideWithFinger(this.m_GuideNodeBtnArrangeFinish, point3, point4, GuideArrowDir.T2B, GameLayer.UI);
		}
		else if (this.mCurStep == ItemBagGuide.ItemBagGuideStep.ShowStorageCapacity)
		{
			this.ShowGuideWithArrow(this.m_GuideNodeStorageCapactiy, GuideArrowDir.T2B, GameLayer.UI);
		}
		else if (this.mCurStep == ItemBagGuide.ItemBagGuideStep.ShowHelp)
		{
			this.ShowGuideWithArrow(this.m_GuideNodeBtnHelp, GuideArrowDir.L2R, GameLayer.UI);
		}
		else if (this.mCurStep == ItemBagGuide.ItemBagGuideStep.Max)
		{
			this.EndGuide();
		}
		else
		{
			// Long-press, move and cancel steps are left to whoever listens for ItemBagShowGuide,
			// with the step passed along.
			Messenger<ItemBagGuide.ItemBagGuideStep>.Broadcast("ItemBagShowGuide", this.mCurStep, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	public void ShowGuide()
	{
		DynamicPrefabMgr.Instance.FunctionGuide.ShowGuide(this.GetGuideTips(), this.m_CanStop, this, this.GetAddTxt());
	}

	public void ShowGuideWithArrow(Transform arrowNode, GuideArrowDir dir, GameLayer arrowLayer)
	{
		DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(this.GetGuideTips(), this.m_CanStop, this, arrowNode, dir, arrowLayer, this.GetAddTxt());
	}

	public void ShowGuideWithFinger(Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer arrowLayer)
	{
		DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithFinger(this.GetGuideTips(), this.m_CanStop, this, arrowNode, screenTL, screenBR, dir, arrowLayer);
	}

	public void ShowGuideWithLongPrees(Transform arrowNode, Vector3 screenTL, Vector3 screenBR, GuideArrowDir dir, GameLayer arrowLayer)
	{
		DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithLongPress(this.GetGuideTips(), this.m_CanStop, this, arrowNode, screenTL, screenBR, dir, arrowLayer);
	}

	private bool CanMoveItem(CItemBase itemBase)
	{
		bool isDefault = ItemBagData.IsDefaultCloth(itemBase);
		bool isEquipped = ItemBagData.HasEquip(itemBase);
		bool inCollocation = ItemBagData.HasCollocation(itemBase);
		return !isDefault && !isEquipped && !inCollocation;
	}

	/// <summary>
	/// Gathers the main player's valid items from the cloth capsule, expandable and badge columns,
	/// leaving out pet eggs and pet items. This matches the grid's ALL filter but is unsorted, and
	/// with no main player the list is empty.
	/// </summary>
	private List<CItemBase> GetFilterItems()
	{
		List<CItemBase> list = new List<CItemBase>();
		List<Item_Column> list2 = new List<Item_Column>();
		list2.Add(Item_Column.ItemBagColumn_ClothCapsule);
		list2.Add(Item_Column.ItemBagColumn_Expandable);
		list2.Add(Item_Column.ItemBagColumn_Badge);
		int count = list2.Count;
		PlayerItem playerItem = null;
		if (CommonLogicData.MainPlayer != null)
		{
			playerItem = CommonLogicData.MainPlayer.RoleItem;
		}
		for (int i = 0; i < count; i++)
		{
			if (playerItem != null)
			{
				List<CItemBase> itemList = playerItem.GetItemList(list2[i]);
				int count2 = itemList.Count;
				for (int j = 0; j < count2; j++)
				{
					CItemBase cItemBase = itemList[j];
					if (cItemBase != null && cItemBase.IsValid() && this.CheckFilter(cItemBase))
					{
						list.Add(cItemBase);
					}
				}
			}
		}
		return list;
	}

	private bool CheckFilter(CItemBase itemBase)
	{
		bool result = false;
		if (!itemBase.ItemInfo.IsPetEggExpandable() && !itemBase.ItemInfo.IsPetItemExpandable())
		{
			result = true;
		}
		return result;
	}

	private string GetGuideTips()
	{
		// For example, Search has value 2, so its tip key is Itembag_GuideStep_2.
		int mCurStep = (int)this.mCurStep;
		return SystemTips.GetTipsContent("Itembag_GuideStep_" + mCurStep);
	}

	private string GetAddTxt()
	{
		string result;
		// ShowHelp, the last step before Max, gets the end text instead of the continue text.
		if (this.mCurStep != ItemBagGuide.ItemBagGuideStep.ShowHelp)
		{
			result = SystemTips.GetTipsContent("FunctionGuide_Continue");
		}
		else
		{
			result = SystemTips.GetTipsContent("FunctionGuide_End");
		}
		return result;
	}
}
