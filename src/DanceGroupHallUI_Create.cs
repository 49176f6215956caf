/*
 * Form panel for founding a dance group. InitCreate clears the name and intro inputs and resets
 * the logo, and the logo list reports picks through OnChooseLogo. The create button hands name,
 * intro and logo to DanceGroupHallUI_Control.RequestCreateDanceGroup, but only when the player's
 * bag holds an item of type m_nDanceGroupCard. Without that item, a yes/no box offers to buy it
 * through the mall cart.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.Item;
using UnityEngine;

public class DanceGroupHallUI_Create : MonoBehaviour
{
	[SerializeField]
	private DanceGroupHallUI_Control m_Control;

	[SerializeField]
	private DanceGroupHallUI_LogoList m_LogoList;

	[SerializeField]
	private UIInput m_DanceGroupName;

	[SerializeField]
	private UIInput m_DanceGroupIntro;

	[SerializeField]
	private UILabel m_WordCount;

	/// <summary>
	/// The logo sent with the request. InitCreate sets it to 1 and OnChooseLogo replaces it with
	/// the picked item's ID.
	/// </summary>
	public ushort m_LogoId;

    private uint m_nDanceGroupCard = 31010;

	public void InitCreate()
	{
		m_DanceGroupName.text = string.Empty;
		m_DanceGroupIntro.text = string.Empty;
		// The counter shows half the character count against a cap of 100; with integer division,
		// 7 characters show 3/100.
		m_WordCount.text = (m_DanceGroupIntro.curCharCount / 2).ToString() + "/" + 100.ToString();
		m_LogoId = 1;
		m_LogoList.InitLogoList();
	}

	public void CloseCreateUI()
	{
		gameObject.SetActive(false);
	}

	public void OnChooseLogo(GameObject go)
	{
		if (go != null)
		{
			DanceGroupHallUI_LogoItem logoItem = go.GetComponent<DanceGroupHallUI_LogoItem>();
			if (logoItem != null)
			{
				m_LogoId = logoItem.m_LogoId;
			}
		}
	}

	void Update()
	{
		// The counter is refreshed only while the intro input has focus.
		if (m_DanceGroupIntro.selected)
		{
			// one chinese is 2 character
			m_WordCount.text = (m_DanceGroupIntro.curCharCount / 2).ToString() + "/" + 100.ToString();
		}
	}

	void OnClickCreateBtn()
	{
		// An empty name stops here with a tip; the item check runs only once a name is present.
		if (string.IsNullOrEmpty(m_DanceGroupName.text))
		{
			string tips = SystemTips.GetTipsContent("DanceGroup_CreateNoName");
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
        else if (ItemExistChecking(m_nDanceGroupCard))
		{
			m_Control.RequestCreateDanceGroup(m_DanceGroupName.text, m_DanceGroupIntro.text, m_LogoId);
		}
		else
		{
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_CreateNoItem"),
			                          SystemTips.GetTipsContent("All_Buy"),
                                      OnGotoMallCart, m_nDanceGroupCard);
		}
	}

	/// <summary>
	/// Returns false when there is no main player, no bag, or no item of that type.
	/// </summary>
	bool ItemExistChecking(uint id)
	{
		bool result = false;
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			PlayerItem bag = player.RoleItem;
			if (bag != null)
			{
				CItemBase item = bag.GetItemByType(id);
				if (item != null)
				{
					result = true;
				}
			}
		}
		return result;

	}

	void OnGotoMallCart(object idObj)
	{
		// idObj is the value passed to ShowYesNoTipsBox. It must be a boxed uint, or this unboxing
		// cast throws InvalidCastException.
		uint id = (uint)idObj;
		int cartType = (int)CartControl.CartType.Bill;
		List<uint> itemList = new List<uint>();
		itemList.Add(id);
		CartControl.CallMallCart((CartControl.CartType)cartType, itemList);
	}

	void OnClickCloseBtn()
	{
		CloseCreateUI();
	}
}
