/*
 * Shows one limited-edition offer in a pooled drag-panel slot. UpdateItem fills the goods icon,
 * both prices with their currency icons, the remaining stock and the buy button. It also keeps the
 * offer and panel controller so that OnClickBuyBtn can pass the sale price and pay type to
 * RequestBuyItem. OnHideItem clears the slot when it returns to the pool, and RefreshClothEffect
 * shows an effect badge for clothing and effect-seal items.
 */
using UnityEngine;
using System;

using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Network.Mall;

public class MallSpecialUI_LimitedEditionItem : DragpanelItem
{
	[SerializeField]
	private GlobUI_GoodsItem	m_Item;
	[SerializeField]
	private UISprite			m_OrgPayType;
	[SerializeField]
	private UISprite			m_SalePayType;
	[SerializeField]
	private UILabel				m_OrgPrice;
	[SerializeField]
	private UILabel				m_SalePrice;
	[SerializeField]
	private UILabel				m_Remainder;
	[SerializeField]
	private UIImageButton		m_BtnBuy;
	[SerializeField]
	private UILabel				m_BtnWord;
	[SerializeField] private GameObject m_EffectGo;
	[SerializeField] private UISprite m_SpriteEffectType;
	[SerializeField] private UISprite m_SpriteEffectLevel;

	private LimitedEditionItem	m_ItemInfo;
	private MallSpecialUI_LimitedEdition m_Control;

	public override void OnHideItem()
	{
		ClearItem();
	}

	public void UpdateItem(LimitedEditionItem itemInfo, MallSpecialUI_LimitedEdition control)
	{

		if (itemInfo != null)
		{
			m_Item.InitGlobItem(itemInfo.m_Item.m_nItemID, itemInfo.m_Item.m_nCount, itemInfo.m_Item.m_nMatune);
			m_OrgPrice.text		= itemInfo.m_OrgPrice.ToString();
			m_SalePrice.text	= itemInfo.m_SalePrice.ToString();
			m_Remainder.text	= LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("SpecialMall_LimitedEditionRemainder", new String[]{String.Empty, itemInfo.m_Remainder.ToString()});
			// Pay types 1, 4 and 3 map to icons; any other value leaves the sprite from the slot's
			// previous use.
			if (itemInfo.m_OrgPayType == 1)
			{
				m_OrgPayType.spriteName	= "shangcheng_M";
			}
			else if (itemInfo.m_OrgPayType == 4)
			{
				m_OrgPayType.spriteName	= "shangcheng_M_bd";
			}
			else if (itemInfo.m_OrgPayType == 3)
			{
				m_OrgPayType.spriteName	= "shangcheng_quan";
			}
			
			if (itemInfo.m_SalePayType == 1)
			{
				m_SalePayType.spriteName	= "shangcheng_M";
			}
			else if (itemInfo.m_SalePayType == 4)
			{
				m_SalePayType.spriteName	= "shangcheng_M_bd";
			}
			else if (itemInfo.m_SalePayType == 3)
			{
				m_SalePayType.spriteName	= "shangcheng_quan";
			}

			// Places each currency icon next to its price text, so this must come after the text
			// updates.
			SetSpritePos(m_OrgPayType, m_OrgPrice);
			SetSpritePos(m_SalePayType, m_SalePrice);

			if (itemInfo.m_AlreadyBuy)
			{
				m_BtnBuy.isEnabled	= false;
				m_BtnWord.text		= LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");
			}
			else
			{
				// Buying is enabled only when the offer is not yet bought, stock remains and the
				// sale state is 2.
				if (itemInfo.m_Remainder > 0)
				{
					m_BtnBuy.isEnabled	= MallSpecialData.m_LimitedEditionState == 2 ? true : false;
				}
				else
				{
					m_BtnBuy.isEnabled	= false;
				}
				m_BtnWord.text		= LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
			}

			m_ItemInfo				= itemInfo;
			m_Control				= control;
		}
		// Runs even for a null offer, which hides the effect badge.
		RefreshClothEffect(itemInfo);
		
	}

	/// <summary>
	/// Re-enables the button and drops the stored offer and controller, so a click on a cleared
	/// slot does nothing.
	/// </summary>
	public void ClearItem()
	{
		m_OrgPrice.text		= String.Empty;
		m_SalePrice.text	= String.Empty;
		m_Remainder.text	= String.Empty;
		m_BtnWord.text		= String.Empty;
		m_BtnBuy.isEnabled	= true;
		m_ItemInfo			= null;
		m_Control			= null;
	}
	
	#region UI

	void OnClickBuyBtn()
	{
		if (m_Control != null && m_ItemInfo != null)
		{
			m_Control.RequestBuyItem(m_ItemInfo.m_Index, m_ItemInfo.m_Item.m_nItemID, m_ItemInfo.m_Item.m_nCount, m_ItemInfo.m_Item.m_nMatune, m_ItemInfo.m_SalePrice, m_ItemInfo.m_SalePayType);
		}
	}
	
	#endregion
	
	void SetSpritePos(UISprite sp, UILabel lab)
	{
		Vector3 pos	= sp.transform.localPosition;
		float len	= GlobalValue.s_UIFont.CalculatePrintedSize(lab.text, lab.supportEncoding, lab.symbolStyle).x;
		// Places the icon at the label's x position plus half the label's scaled printed width
		// plus one unit.
		pos.x		= lab.transform.localPosition.x + 1 + len * lab.cachedTransform.localScale.x / 2;
		sp.transform.localPosition	= pos;
	}

	void Start()
	{
		GlobalFunc.SetFont(gameObject);
	}

	/// <summary>
	/// Clothing takes its level from its cloth-effect entry and uses a fixed star sprite.
	/// Effect-seal items take both level and part sprite from their seal entry. A level of 0,
	/// including items with no entry, hides the badge.
	/// </summary>
	private void RefreshClothEffect(LimitedEditionItem limitedEditionItem)
	{
		ushort effectLevel = 0;
		String westSpriteName = string.Empty;
		if (limitedEditionItem != null)
		{
			CItemInfo itemInfo = ItemDataMgr.GetByID(limitedEditionItem.m_Item.m_nItemID);
			if (itemInfo != null)
			{
				if (itemInfo.IsCloth())
				{
					ClothEffectInfo clothEffectInfo =
						EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(itemInfo.m_nClothEffect);
					if (clothEffectInfo != null)
					{
						effectLevel = clothEffectInfo.m_Level;
					}
					westSpriteName = "dengji_xing";
				}
				else if (itemInfo.IsEffectSealExpandable())
				{
					ClothEffectSealInfo sealInfo =
						EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(itemInfo.m_nType);
					if (sealInfo != null)
					{
						effectLevel = sealInfo.Level;
						westSpriteName = ClothEffectData.GetSealPartSpriteName(sealInfo.ClothType);
					}
				}

			}
		}

		if (m_EffectGo) {
			m_EffectGo.SetActive(effectLevel != 0);
		}
		if (effectLevel != 0)
		{
			if (m_SpriteEffectLevel != null)
			{
				// Level 3, for example, selects the sprite "fys_3".
				string levelSpriteName = "fys_"+ effectLevel;
				m_SpriteEffectLevel.spriteName = levelSpriteName;
				m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, levelSpriteName);
			}
			if (m_SpriteEffectType != null)
			{
				m_SpriteEffectType.spriteName=westSpriteName;
				m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, westSpriteName);
			}
		}
	}
}
