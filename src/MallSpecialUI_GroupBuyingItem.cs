/*
 * Fills one group-buying entry on a page with the item icon, the original and sale prices and
 * their currency icons, the buyer count, a buy button and an optional effect-level badge.
 * UpdateItem writes the entry and keeps the item data and owning panel. OnClickBuyBtn then uses
 * them to pass the sale price and currency to RequestBuyItem. ClearItem empties the entry when the
 * drag panel hides it.
 */
using UnityEngine;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.Mall;

public class MallSpecialUI_GroupBuyingItem : DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem m_Item;

    [SerializeField]
    private UISprite m_OrgPayType;
    
    [SerializeField]
    private UISprite m_SalePayType;

    [SerializeField]
    private UILabel m_OrgPrice;

    [SerializeField]
    private UILabel m_SalePrice;

    [SerializeField]
    private UILabel m_CustomCount;

    [SerializeField]
    private UIImageButton m_BtnBuy;

    [SerializeField]
    private UILabel m_BtnWord;

    [SerializeField]
    private GameObject m_EffectGo;

    [SerializeField]
    private UISprite m_SpriteEffectType;

    [SerializeField]
    private UISprite m_SpriteEffectLevel;

    private GroupBuyingItem m_ItemInfo;

    private MallSpecialUI_GroupBuying m_Control;

    /// <summary>
    /// Clearing the stored data here also makes a later buy click do nothing.
    /// </summary>
    public override void OnHideItem()
    {
        ClearItem();
    }

    /// <summary>
    /// A null itemInfo writes nothing and keeps the previous data, except that the effect badge is
    /// hidden.
    /// </summary>
    public void UpdateItem(GroupBuyingItem itemInfo, MallSpecialUI_GroupBuying control)
    {
        if (null != itemInfo)
        {
            m_Item.InitGlobItem(itemInfo.m_Item.m_nItemID, itemInfo.m_Item.m_nCount, itemInfo.m_Item.m_nMatune);

            m_OrgPrice.text = itemInfo.m_OrgPrice.ToString();
            m_SalePrice.text = itemInfo.m_SalePrice.ToString();            
            m_CustomCount.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingCustomCount", new string[] { string.Empty, itemInfo.m_CustomCount.ToString() });

            // A pay type other than the three known ones leaves the previous icon in place.
            if (itemInfo.m_OrgPayType == (byte)PayType.PayType_M)
            {
                m_OrgPayType.spriteName = "shangcheng_M";
            }
            else if (itemInfo.m_OrgPayType == (byte)PayType.PayType_BM)
            {
                m_OrgPayType.spriteName = "shangcheng_M_bd";
            }
            else if (itemInfo.m_OrgPayType == (byte)PayType.PayType_Money)
            {
                m_OrgPayType.spriteName = "shangcheng_quan";
            }

            if (itemInfo.m_SalePayType == (byte)PayType.PayType_M)
            {
                m_SalePayType.spriteName = "shangcheng_M";
            }
            else if (itemInfo.m_SalePayType == (byte)PayType.PayType_BM)
            {
                m_SalePayType.spriteName = "shangcheng_M_bd";
            }
            else if (itemInfo.m_SalePayType == (byte)PayType.PayType_Money)
            {
                m_SalePayType.spriteName = "shangcheng_quan";
            }

            // Runs after the price texts are set, because each icon's position depends on the
            // printed width of its label.
            SetSpritePos(m_OrgPayType, m_OrgPrice);
            SetSpritePos(m_SalePayType, m_SalePrice);
            
            // An item already bought disables the button; otherwise the button is enabled only
            // while the sale is on.
            if (itemInfo.m_AlreadyBuy)
            {
                m_BtnBuy.isEnabled = false;
                m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_AlreadyBuy");
            }
            else
            {
                m_BtnBuy.isEnabled = (MallSpecialData.m_GroupBuyingState == (byte)GroupBuyingState.OnSale) ? true : false;
                m_BtnWord.text = SystemTips.GetTipsContent("SpecialMall_NotYetBuy");
            }

            m_ItemInfo = itemInfo;
            m_Control = control;
        }

        RefreshClothEffect(itemInfo);
    }

    public void ClearItem()
    {        
        m_OrgPrice.text = string.Empty;
        m_SalePrice.text = string.Empty;
        m_CustomCount.text = string.Empty;
        m_BtnWord.text = string.Empty;
        // Re-enables the button so that a reused entry does not start out disabled.
        m_BtnBuy.isEnabled = true;

        m_ItemInfo = null;
        m_Control = null;
    }

    void OnClickBuyBtn()
    {
        if (null != m_Control && null != m_ItemInfo)
        {
            m_Control.RequestBuyItem(m_ItemInfo.m_Index, m_ItemInfo.m_Item.m_nItemID, m_ItemInfo.m_Item.m_nCount, m_ItemInfo.m_Item.m_nMatune, m_ItemInfo.m_SalePrice, m_ItemInfo.m_SalePayType);
        }
    }

    /// <summary>
    /// Places the icon 1 unit right of the label's x plus half its scaled printed width. Example:
    /// label x 10, width 4 and scale 20 give 10 + 1 + 40 = 51.
    /// </summary>
    private void SetSpritePos(UISprite sp, UILabel lab)
    {
        Vector3 p = sp.transform.localPosition;
        float width = GlobalValue.s_UIFont.CalculatePrintedSize(lab.text, lab.supportEncoding, lab.symbolStyle).x;
        p.x = lab.transform.localPosition.x + 1f + width * lab.cachedTransform.localScale.x / 2f;
        sp.transform.localPosition = p;
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// A cloth item takes its level from the effect info of its cloth effect id and uses a star
    /// type sprite. An expandable seal item takes its level and part sprite from its seal info.
    /// Level 0 hides the badge; that includes null data, a missing info and any other item kind.
    /// </summary>
    private void RefreshClothEffect(GroupBuyingItem groupBuyingItem)
    {
        ushort level = 0;
        string typeSpriteName = string.Empty;
        if (null != groupBuyingItem)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(groupBuyingItem.m_Item.m_nItemID);
            if (null != itemInfo)
            {
                if (itemInfo.IsCloth())
                {
                    ClothEffectInfo clothEffectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(itemInfo.m_nClothEffect);
                    if (null != clothEffectInfo)
                    {
                        level = clothEffectInfo.m_Level;
                    }
                    typeSpriteName = "dengji_xing";
                }
                else if (itemInfo.IsEffectSealExpandable())
                {
                    LoveDance.Client.Data.ClothEffect.ClothEffectSealInfo sealInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(itemInfo.m_nType);
                    if (null != sealInfo)
                    {
                        level = sealInfo.Level;
                        typeSpriteName = ClothEffectData.GetSealPartSpriteName(sealInfo.ClothType);
                    }
                }
            }
        }

        if (null != m_EffectGo)
        {
            m_EffectGo.SetActive((0 == level) ? false : true);
        }

        if (level != 0)
        {
            if (null != m_SpriteEffectLevel)
            {
                // Level sprites are named by their number, and SpriteScale sizes each sprite from
                // its atlas.
                string spriteName = "fys_" + level.ToString();
                m_SpriteEffectLevel.spriteName = spriteName;
                m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, spriteName);
            }

            if (null != m_SpriteEffectType)
            {               
                m_SpriteEffectType.spriteName = typeSpriteName;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, typeSpriteName);
            }
        }
    }
}
