/*
 * Renders one storage slot in one of three forms: a null item shows the add placeholder, an item
 * without info shows only the background, and a real item shows its icon, name and remaining time
 * or count. While the bag control is in arrange mode, the slot masks itself, swings, and offers
 * either a cancel button or a move-to-bag button depending on whether the item can be revoked. For
 * the two storage guide steps, the slot matching the guide item blocks dragging and asks the guide
 * to point at it. Clicks, presses and drags are forwarded to the ItemBagControl set through
 * SetHandler, which must be set before any of this works.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

public class ItemBagStoreItem : DragpanelItem
{
	[SerializeField] private GlobUI_GoodsItem	m_Item;
	[SerializeField] private UILabel			m_LabelName;
	[SerializeField] private UILabel			m_LableValidTime;
	[SerializeField] private UITexture			m_IconSprite;
	[SerializeField] private GameObject			m_BtnToItemBag;
	[SerializeField] private GameObject			m_BtnCancel;
	[SerializeField] private GameObject			m_ItemContent;
	[SerializeField] private GameObject			m_GOItemBg;
	[SerializeField] private GameObject			m_AddContent;
    [SerializeField] private GameObject         m_Mask;
	[SerializeField] private Animation			m_SwingAni;
	[SerializeField] private ArrangeTween       m_ArrangeTween;
    [SerializeField] private Transform          m_NewGuideDock;
    [SerializeField] private Transform          m_NewGuideDockTL;
    [SerializeField] private Transform          m_NewGuideDockBR;
	[SerializeField] private Transform			m_GuideNodeBtnToBag;


	private ItemBagControl	mItemBagControl;
	private CItemBase		m_ItemBase;
	/// <summary>
	/// Arrange state seen at the last init or refresh; used to play the arrange tween only on
	/// entering arrange mode.
	/// </summary>
	private bool			mInArrange	= false;


	public CItemBase ItemBase
	{
		get
		{
			return m_ItemBase;
		}
	}


	public void SetHandler(ItemBagControl ctrl)
	{
		mItemBagControl = ctrl;
	}

	/// <summary>
	/// Stops any running tween and re-enables dragging before showing the new content. The three
	/// SetActive calls choose between the placeholder (null) and the item view, and the branch
	/// below narrows an item without info to a bare background.
	/// </summary>
	public void InitItem(LoveDance.Client.Network.Item.CItemBase itemBase)
	{
		m_ItemBase = itemBase;
		m_ArrangeTween.Stop();
		mInArrange = InArrange();

		SetDragState(true);

		StopSwing();

		m_AddContent.SetActive(null == itemBase);
		m_GOItemBg.SetActive(null != itemBase);
		m_ItemContent.SetActive(null != itemBase);

		if (null != itemBase)
		{
            if(null == itemBase.ItemInfo)
            {
                m_AddContent.SetActive(false);
                m_ItemContent.SetActive(false);
                m_GOItemBg.SetActive(true);
            }
            else
            {
                m_Item.InitGlobItem(itemBase.ItemInfo.m_nType);
                RefreshItemState(itemBase);
                RefreshItemData(itemBase);
            }		
		}
	}

	public void RefreshItem()
	{
		if (null != m_ItemBase && null != m_ItemBase.ItemInfo)
		{
			RefreshItemData(m_ItemBase);
			RefreshItemState(m_ItemBase);

			bool iNewState = InArrange();

			// The tween plays only on a false-to-true change, not on every refresh while
			// arranging.
			if(mInArrange != iNewState && iNewState)
			{
				m_ArrangeTween.Play();
			}

			mInArrange = iNewState;
		}
	}


	private void RefreshItemState(CItemBase itemBase)
	{
		// Re-enable dragging first; ShowBagGuide below may turn it off again for the guided slot.
		SetDragState(true);

		bool isInArrange = InArrange();
		// Reset the swing before deciding, so a slot leaving arrange mode returns to rest and one
		// entering it starts from a zeroed pose.
		StopSwing();
		if(isInArrange)
		{
			bool canRevoke = CanRevoke(itemBase);
			m_BtnToItemBag.SetActive(false == canRevoke);
			m_BtnCancel.SetActive(canRevoke);
		}
		else
		{
			m_BtnToItemBag.SetActive(false);
			m_BtnCancel.SetActive(false);
		}

        m_Mask.SetActive(isInArrange);
        
		if (isInArrange)
		{
			m_SwingAni.Play();
		}

        ShowBagGuide();
	}

    // show guide when login at first time
    private void ShowBagGuide()
    {
        // Only the slot whose item type equals the guide's GuideItem reacts. Dragging is disabled
        // so the overlapped contents stop responding while the guide is shown. The guide gets the
        // screen positions of the top-left and bottom-right dock transforms.
        if (null != m_ItemBase
			&& mItemBagControl.BagGuide.GuideItem == m_ItemBase.ItemInfo.m_nType)
        {
    		if(mItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
			{
				SetDragState(false);

				Vector3 tlPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                Vector3 brPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
    			mItemBagControl.BagGuide.ShowGuideWithLongPrees(m_NewGuideDock, tlPos, brPos, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.R2L, GameLayer.UI);
			}
			else if(mItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.MoveItemToBag)
			{
				SetDragState(false);

				Vector3 tlPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
				Vector3 brPos = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
				mItemBagControl.BagGuide.ShowGuideWithFinger(m_GuideNodeBtnToBag, tlPos, brPos, LoveDance.Client.Logic.GuideArrow.GuideArrowDir.R2L, GameLayer.UI);
			}
        }
    }

	/// <summary>
	/// Zeroes the local position and rotation after stopping, so the slot does not keep a tilted
	/// pose.
	/// </summary>
	private void StopSwing()
	{
		m_SwingAni.Stop();
		
		m_SwingAni.transform.localPosition = Vector3.zero;
		m_SwingAni.transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Expandable items show their count. Equipment shows time from Matune, and any other item
	/// leaves the label empty.
	/// </summary>
	private void RefreshItemData(CItemBase itemBase)
	{
		m_LabelName.text = itemBase.ItemInfo.m_strName;
		m_LableValidTime.text = string.Empty;
		if (itemBase.IsExpandable())
		{
			m_LableValidTime.text = itemBase.Count.ToString() + SystemTips.GetTipsContent("ItemBag_Unit");
		}
		else if (itemBase.IsEquip())
		{
			if (itemBase.Matune == -1)
			{
				m_LableValidTime.text = SystemTips.GetTipsContent("ItemBag_Forever");
			}
			else if (itemBase.Matune > 0)
			{
				// Matune is split into days, hours and minutes. 90061 gives 1 day, 1 hour, 1
				// minute; because the day count is above zero, only "1 day 1 hour" is shown.
				int day = itemBase.Matune / 86400;
				int hour = (itemBase.Matune % 86400) / 3600;
				int minute = (itemBase.Matune % 3600) / 60;

				if (day > 0)
				{
					m_LableValidTime.text = day.ToString() + SystemTips.GetTipsContent("ItemBag_Day")
						+ hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				}
				else
				{
					// Under an hour of days, a remainder below one minute still shows 1 minute.
					// For example, Matune 30 shows 0 hours 1 minute.
					if (minute < 1)
					{
						minute = 1;
					}
					m_LableValidTime.text = hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour")
						+ minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
				}
			}
			else
			{
				// Zero, or a negative value other than -1.
				m_LableValidTime.text = "--";
			}
		}
	}

	private void OnClickCancel()
	{
		if(null != mItemBagControl && null != m_ItemBase)
		{
			mItemBagControl.OnCancelArrange(m_ItemBase);
			// After cancelling, the item is treated as not revocable, so while arranging continues
			// the move-to-bag button replaces the cancel button.
			SetArrangeBtn(false, InArrange());
		}
	}

	private void OnClickToBag()
	{
		if(null != mItemBagControl && null != m_ItemBase)
		{
			mItemBagControl.MoveItemToBag(m_ItemBase);
		}
	}

	private void OnPress(bool isPress)
	{
		if(null != mItemBagControl && null != m_ItemBase)
		{
			mItemBagControl.OnPressItem(isPress);
			
		}
	}

	/// <summary>
	/// Clicks are ignored in arrange mode; there the slot's buttons are the only actions.
	/// </summary>
	private void OnClick()
	{
		if(null != mItemBagControl && false == InArrange())
		{
			mItemBagControl.OnClickStoreItem(this);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if(null != mItemBagControl)
		{
			mItemBagControl.OnDrag();
		}
	}

	private bool CanRevoke(CItemBase	itemBase)
	{
		bool isRecoke = false;
		if(null != itemBase && null != mItemBagControl)
		{
			isRecoke = mItemBagControl.CanRevoke(itemBase);
		}
		return isRecoke;
	}

	private bool InArrange()
	{
		if(null != mItemBagControl)
		{
			return mItemBagControl.InArrange;
		}
		return false;
	}
	
	private void SetArrangeBtn(bool canRevoke, bool canArrange)
	{
		if(canArrange)
		{
			m_BtnToItemBag.SetActive(false == canRevoke);
			m_BtnCancel.SetActive(canRevoke);
		}
		else
		{
			m_BtnToItemBag.SetActive(false);
			m_BtnCancel.SetActive(false);
		}
	}

	/// <summary>
	/// Enables or disables every active UIOverlappedContents under this slot.
	/// </summary>
	private void SetDragState(bool state)
	{
		UIOverlappedContents[] listOverlapped = gameObject.GetComponentsInChildren<UIOverlappedContents>();
		for (int i = 0; i < listOverlapped.Length; ++i)
		{
			listOverlapped[i].enabled = state;
		}
	}
}
