/*
 * Renders one cell of the gift grid for a MallGood: icon, name, price rows, a no-resource marker
 * and cloth effect badges. OnCellCreate picks up the gift controller and drag panel from the
 * attached data. OnCellShow fully initialises the cell for a different good, loading its icon
 * asynchronously, but for the same good only refreshes the buy button. Clicks forward the cell to
 * the gift controller. OnDisable restores the default icon and releases the loaded texture.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SystemSetting;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggSetting_GoodsUnit : MonoBehaviour
{
    #region UI Control
    [SerializeField]
    private UILabel m_labelTitle;
    [SerializeField]
    private UITexture m_iconGoods;
    [SerializeField]
    private UIDragPanelContents m_DragPanel;
    [SerializeField]
    private GameObject m_btnBuy;
    [SerializeField]
    private Texture2D m_DefaultTexture;

    // Can buy with disounted price
    [SerializeField]
    private GameObject m_iconRebate;

    [SerializeField]
    private GameObject m_price1;
    [SerializeField]
    private GameObject m_iconMCoin1;
    [SerializeField]
    private GameObject m_iconMoney1;
    [SerializeField]
    private UILabel m_labelValue1;

    // Origin price
    [SerializeField]
    private GameObject m_price2;
    [SerializeField]
    private GameObject m_iconMCoin2;
    [SerializeField]
    private GameObject m_iconMoney2;
    [SerializeField]
    private UILabel m_labelValue2;

    [SerializeField]
    private GameObject m_NoRes;

    // Cloth effect
    [SerializeField]
    private GameObject m_EffectGo;

    [SerializeField]
    private UISprite m_SpriteEffectType;

    [SerializeField]
    private UISprite m_SpriteEffectLevel;
    #endregion

    private TimeEggSettingGift_Ctrl m_GiftCtrl;
    private MallGood m_mallGood;
    private string m_AssetName;

    /// <summary>
    /// The two icon slots of a price row. When only one icon is shown it sits at their midpoint,
    /// (-32, 0, -1).
    /// </summary>
    private Vector3 PricePosition1 = new Vector3(-42f, 0f, -1f);
    private Vector3 PricePosition2 = new Vector3(-22f, 0f, -1f);

    /// <summary>
    /// Reads through m_mallGood, so it needs a good to be set.
    /// </summary>
    public CItemInfo ItemInfo
    {
        get { return m_mallGood.m_ItemInfo; }
    }

    public MallGood GoodsData
    {
        get
        {
            return m_mallGood;
        }
    }

    public uint GoodsPrice
    {
        get
        {
            return m_mallGood.ShowPrice;
        }
    }

    private void OnClick()
    {
        if (m_GiftCtrl != null)
        {
            m_GiftCtrl.OnChooseGift(this);
        }
    }

    private void OnCellCreate(List<object> attachData)
    {
        // Index 0 must be the TimeEggSettingGift_Ctrl and index 1 the UIDraggablePanel, in the
        // order TimeEggSetting_GoodsGrid attaches them.
        m_GiftCtrl = (TimeEggSettingGift_Ctrl)attachData[0];

        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
        m_DragPanel.draggablePanel = dragPanel;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        MallGood infoData = (MallGood)refreshData;
        if (infoData != null)
        {
            // This is a reference comparison. A different good releases the previous icon texture
            // before the new load starts.
            if (m_mallGood != infoData)
            {
                // Release texture
                if (m_AssetName != null)
                {
                    IconLoader.ReleaseTexture(m_AssetName, LoadIconFinish);
                    m_AssetName = null;
                }

                InitGoodUnit(infoData);
            }
            else
            {
                RefreshItemState(infoData);
            }
        }
    }

    private void LoadIconFinish(string strKey)
    {
        // A missing texture falls back to the default icon and logs the key.
        Texture iconT = IconLoader.GetTexture(strKey);
        if (iconT != null)
        {
            m_iconGoods.mainTexture = iconT;
            m_iconGoods.transform.localScale = CommonFunc.GetTextureScale(iconT);
        }
        else
        {
            SetToDefaultTimeEggGoodIcon();
            Debug.Log("TimeEggSetting_GoodsUnit LoadIconFinish, There is no texture : " + strKey);
        }
    }

    private void InitGoodUnit(MallGood mg)
    {
        // Without an icon widget both the icon load and the no-resource marker are skipped, but
        // the good is still stored and the labels are filled.
        if (null != m_iconGoods)
        {
            // Icon
            m_AssetName = mg.m_ItemInfo.m_strIcon;
            IconLoader.LoadTextureAsync(mg.m_ItemInfo.m_strIcon, LoadIconFinish);

            // No resource
            bool hasRes = true;
            // Marks the cell as having no resource when the item is cloth, the package type is
            // New, and the item's m_bIsNew is false.
            if (mg != null
                && mg.m_ItemInfo != null
                && mg.m_ItemInfo.IsCloth()
                && CommonValue.s_PackageType == Package_Type.New
                && !mg.m_ItemInfo.m_bIsNew)
            {
                hasRes = false;
            }
            if (m_NoRes != null)
            {
                m_NoRes.SetActive(!hasRes);
            }
        }

        m_mallGood = mg;

        RefreshItemState(m_mallGood);

        InitCoinLabel();

        RefreshClothEffect(mg);
    }

    private void OnDisable()
    {
        // Release icon
        SetToDefaultTimeEggGoodIcon();
        // Releases by the current good's icon name, or else by the stored name. Clearing both
        // makes the next OnCellShow fully reinitialise the cell.
        if (m_mallGood != null)
        {
            IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, LoadIconFinish);
        }
        else if (m_AssetName != null)
        {
            IconLoader.ReleaseTexture(m_AssetName, LoadIconFinish);
        }
        m_mallGood = null;
        m_AssetName = null;
    }

    private void RefreshItemState(MallGood goodsData)
    {
        bool isChoose = false;
        if (goodsData != null && m_GiftCtrl != null)
        {
            // The buy button is shown only when the gift controller reports this goods type as
            // chosen.
            isChoose = m_GiftCtrl.IsChooseGoods(goodsData.m_nType);
        }

        m_btnBuy.SetActive(isChoose);
    }

    // 按照顺序，将显示的价钱依次布局，有几个图标布局几个，从屏幕中间开始，先右再左
    private void InitCoinLabel()
    {
        if (m_mallGood == null) return;

        m_labelTitle.text = ItemInfo.m_strName;

        // first
        var shiftingPos = (PricePosition1 + PricePosition2) / 2;
        // Precious goods show only the second row, with the coin icon centred and "--" as the
        // price.
        if (m_mallGood.IsPrecious)
        {
            m_price1.SetActive(false);
            m_price2.SetActive(true);
            m_iconMCoin2.SetActive(true);
            m_iconMoney2.SetActive(false);
            m_iconMCoin2.transform.localPosition = shiftingPos;
            m_labelValue2.text = "--";
        }
        else if (m_mallGood.m_nPayType == (int)MallGood.PayType.Pay_Dance_Coin
                    || m_mallGood.m_nPayType == (int)MallGood.PayType.Pay_All_Mixed)
        {
            m_iconMCoin1.SetActive(true);
            m_iconMCoin2.SetActive(true);

            // Coin-only goods centre the coin icon in both rows. Mixed pay shows the coin at -42
            // and the money icon at -22 in both rows.
            if (m_mallGood.m_nPayType == (int)MallGood.PayType.Pay_Dance_Coin)
            {
                m_iconMoney1.SetActive(false);
                m_iconMoney2.SetActive(false);
                m_iconMCoin1.transform.localPosition = shiftingPos;
                m_iconMCoin2.transform.localPosition = shiftingPos;
            }
            else
            {
                m_iconMoney1.SetActive(true);
                m_iconMoney2.SetActive(true);
                m_iconMCoin1.transform.localPosition = PricePosition1;
                m_iconMoney1.transform.localPosition = PricePosition2;
                m_iconMCoin2.transform.localPosition = PricePosition1;
                m_iconMoney2.transform.localPosition = PricePosition2;
            }

            // discount or not
            if (MallUtil.IsRebate(m_mallGood))
            {
                m_iconRebate.SetActive(true);
                m_price1.SetActive(true);
                m_price2.SetActive(true);
                m_labelValue1.text = GoodsPrice.ToString();
                m_labelValue2.text = ((GoodsPrice * m_mallGood.m_nDiscount) / 100).ToString();
            }
            else
            {
                m_iconRebate.SetActive(false);
                m_price1.SetActive(false);
                m_price2.SetActive(true);
                m_labelValue1.text = GoodsPrice.ToString();
                m_labelValue2.text = GoodsPrice.ToString();
            }
        }
        else if (m_mallGood.m_nPayType == (int)MallGood.PayType.Pay_RMB)
        {
            m_iconMCoin1.SetActive(false);
            m_iconMCoin2.SetActive(true);
            m_iconMoney1.SetActive(true);
            m_iconMoney2.SetActive(false);
            m_iconRebate.SetActive(false);

            m_iconMoney1.transform.localPosition = shiftingPos;
            m_iconMCoin2.transform.localPosition = shiftingPos;
            m_price1.SetActive(true);
            m_price2.SetActive(true);
            m_labelValue1.text = m_mallGood.m_nUseChangePercent + "%";
            m_labelValue2.text = GoodsPrice.ToString();
        }
        else
        {
            // Any other pay type only logs an error, so the rows keep whatever state they had
            // before.
            Debug.LogError("Invalid pay type of mall good. ID = " + ItemInfo.m_nType);
        }


    }

    private void OnClickDetail()
    {
        TipsBoxMgr.ShowOKTipsBox(ItemInfo.m_strIntro);
    }

    private void SetToDefaultTimeEggGoodIcon()
    {
        m_iconGoods.mainTexture = m_DefaultTexture;
        m_iconGoods.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
    }


    private void RefreshClothEffect(MallGood mallGood)
    {
        // Cloth effect
        ushort level = 0;
        string spriteName = string.Empty;
        if (mallGood != null)
        {
            // For cloth, the level comes from its effect info (0 if none is found) and a fixed
            // sprite is used. For expandable seals, both the level and the sprite come from the
            // seal info.
            if (mallGood.m_ItemInfo.IsCloth())
            {
                ClothEffectInfo effectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(mallGood.m_ItemInfo.m_nClothEffect);
                if (effectInfo != null)
                {
                    level = effectInfo.m_Level;
                }

                spriteName = "dengji_xing";
            }
            else if (mallGood.m_ItemInfo.IsEffectSealExpandable())
            {
                var info = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(mallGood.m_ItemInfo.m_nType);
                if (info != null)
                {
                    level = info.Level;
                    spriteName = ClothEffectData.GetSealPartSpriteName(info.ClothType);
                }
            }
        }

        if (m_EffectGo != null)
        {
            m_EffectGo.SetActive(level > 0);
        }
        if (level > 0)
        {
            if (m_SpriteEffectLevel != null)
            {
                // The level sprite is named from the level, so level 3 uses "fys_3", and it is
                // scaled to the atlas entry.
                string icon = "fys_" + level;
                m_SpriteEffectLevel.spriteName = icon;
                m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, icon);
            }

            if (m_SpriteEffectType != null)
            {
                m_SpriteEffectType.spriteName = spriteName;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, spriteName);
            }
        }
    }
}
