/*
 * Drives one row of the shopping-cart list. Init takes a MallGood, fills the name, tag and icon,
 * then builds a list of price options (an optional experience-card option plus each non-zero price
 * tier) and shows one NGUI price toggle per option, up to a cap. When a toggle activates,
 * CalculatePrice takes the first checked option, writes its sell index back into the MallGood and
 * splits its price across currencies into actualGP and originGP. The nested GoodsPrice draws those
 * amounts as numbers padded with spaces, with the currency sprites placed in the gaps. The parent
 * CartControl, found in Start, is asked to recalculate after each selection or deletion, and
 * ReleaseCartTexture frees the icon that Init loaded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Experience;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Data.ClothEffect;


public class CartUnit : MonoBehaviour
{
    #region 成员

    #region private数据

    /// <summary>
    /// Parent CartControl, looked up in Start; OnActivate and OnClickDelete call into it, so they
    /// must not fire before Start has run.
    /// </summary>
    private CartControl cartCtl;

    #endregion

    #region public成员 NGUI 关联 Inspector

    [SerializeField]
    private UITexture goodsIcon;
    [SerializeField]
    private UISprite tagIcon;
    [SerializeField]
    private UILabel goodsName;
    [SerializeField]
    private UILabel actualPrice;
    [SerializeField]
    private UILabel originPrice;
    [SerializeField]
    private List<CartGoodsPrice> m_ListCartGoodsPrice = new List<CartGoodsPrice>();
    [SerializeField]
    private GameObject m_NoneRes;
    [SerializeField]
    private UISprite m_iconMB = null;
    [SerializeField]
    private UISprite m_iconMBbind = null;
    [SerializeField]
    private UISprite m_iconGlodCoin = null;
	[SerializeField]
	private GameObject m_EffectGo = null;
	[SerializeField]
	private UISprite m_SpriteEffectType = null;
	[SerializeField]
	private UISprite m_SpriteEffectLevel = null;

    #endregion

    #region 数据成员

    private MallGood m_mallGoods;
    private int actualCount;
	/// <summary>
	/// Price options in display order, parallel to m_ListCartGoodsPrice by index; Clear empties it
	/// and InitLabels refills it on each Init.
	/// </summary>
	private List<CartPrice> m_ListCartPrice = new List<CartPrice>();
    /// <summary>
    /// Cap on the number of shown price options without an experience card; with one, the cap is
    /// labelCount + 1.
    /// </summary>
    private int labelCount = 3;

    /// <summary>
    /// Working values of the last CalculatePrice(uint) call; only actualGP and originGP carry them
    /// out of the class.
    /// </summary>
    private uint nActualPrice;
    private uint nOriginPrice;
    private uint nCouponPrice;
	/// <summary>
	/// Narrowed in InitLabels, so after Init it is true only when the experience-card option was
	/// actually added.
	/// </summary>
	private bool m_HasExperienceCard = false;

    /// <summary>
    /// Both start as all-zero prices, so reading them before any toggle has activated yields
    /// nothing to add.
    /// </summary>
    private GoodsPrice actualGP = new GoodsPrice();
    private GoodsPrice originGP = new GoodsPrice();

    /// <summary>
    /// Toggle captions indexed by CartPrice.m_Index (0 to 4), so this list needs an entry for every
    /// index InitLabels adds.
    /// </summary>
    List<string> numbersLabel = new List<string>();

    #endregion

    #region 属性

    public CItemInfo itemInfo
    {
        get { return m_mallGoods.m_ItemInfo; }
    }

    public UInt32 GoodsId
    {
        get { return m_mallGoods.m_nType; }
    }

    /// <summary>
    /// Reads m_nIndexInMap, which CalculatePrice overwrites with the chosen option's sell index.
    /// </summary>
    public UInt32 SellIndex
    {
        get { return m_mallGoods.m_nIndexInMap; }
    }

    public UInt32 Rebate
    {
        get { return m_mallGoods.m_nDiscount; }
    }

    public UInt32 CouponRate
    {
        get { return m_mallGoods.m_nUseChangePercent; }
    }

    public GoodsPrice OriginGoodsPrice
    {
        get { return originGP; }
    }

    public GoodsPrice ActualGoodsPrice
    {
        get { return actualGP; }
    }

    #endregion

    #endregion

    #region 成员方法

    #region public 方法

    /// <summary>
    /// IconLoader callback for the request made in Init; it sizes the widget from the texture
    /// through CommonFunc.GetTextureScale and only logs an error if no texture is found under the
    /// key.
    /// </summary>
    void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (null != tex)
        {
            goodsIcon.mainTexture = tex;
            goodsIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
        }
        else
        {
            UnityEngine.Debug.LogError("CartUnit Init,There is no texture : " + strKey);
        }
    }

    /// <summary>
    /// With a null mallGoods, the previous labels stay, m_NoneRes is hidden and the effect badge is
    /// turned off, because RefreshClothEffect treats null as having no effect.
    /// </summary>
    public void Init(MallGood mallGoods, bool hasExperienceCard)
    {
        bool bClothUse = true;
		m_HasExperienceCard = hasExperienceCard;
        if (mallGoods != null)
        {
            // Clear must come first: InitLabels appends to m_ListCartPrice, so a reused row would
            // otherwise keep the old good's options ahead of the new ones.
            this.Clear();

            m_mallGoods = mallGoods;
            // 购物车中的商品一定使用了代用券.
            m_mallGoods.m_bUseCoupon = true;
			
            goodsName.text = this.itemInfo.m_strName;

            InitLabels();
            MallUtil.SetTagIconForGoods(m_mallGoods, tagIcon);
            IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);

            // Example: under the New package type, a cloth item with m_bIsNew false sets bClothUse
            // to false and so shows m_NoneRes; every other item hides it.
            if ((CommonValue.s_PackageType == Package_Type.New) && this.itemInfo.IsCloth() &&(!this.itemInfo.m_bIsNew))
            {
                bClothUse = false;
            }
        }

        if (null != m_NoneRes)
        {
            m_NoneRes.SetActive(!bClothUse);
        }

		RefreshClothEffect(mallGoods);
    }

    /// <summary>
    /// Pairs with the LoadTextureAsync call in Init and releases by the same icon key; before Init
    /// has set a good with item info, it only logs an error.
    /// </summary>
    public void ReleaseCartTexture()
    {
		if( (m_mallGoods == null) || (m_mallGoods.m_ItemInfo == null) )
		{
			UnityEngine.Debug.LogError("CartUnit ReleaseCartTexture, m_mallGoods can not be null.");
			return;
		}
        IconLoader.ReleaseTexture(m_mallGoods.m_ItemInfo.m_strIcon);
    }

    #endregion

    #region MonoBehavior 方法

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
        // Searches up the hierarchy, so the row must sit under a CartControl.
        cartCtl = NGUITools.FindInParents<CartControl>(this.gameObject);
    }

    #endregion

    #region private 方法

    /// <summary>
    /// Empties the labels and the price options but leaves actualCount, the toggle rows and the
    /// last prices alone; InitLabels resets those.
    /// </summary>
    void Clear()
    {
        goodsName.text = string.Empty;
        actualPrice.text = string.Empty;
        originPrice.text = string.Empty;
        m_ListCartPrice.Clear();
    }

    void InitLabels()
    {		
        // Must run before the loops below, which index numbersLabel by each option's m_Index.
        ConfigNumbersLabel();

		bool isExper = false;
		if( (itemInfo != null) && itemInfo.IsCloth() && SystemManager.SysMgr.IsExperienceClothType(itemInfo.m_anType[2]) )
		{
			isExper = true;
		}
		// The card option survives only if the caller passed true, the item is cloth whose
		// m_anType[2] is an experience cloth type, and the card's used time is below the system
		// maximum.
		m_HasExperienceCard &= isExper;
		m_HasExperienceCard &= (ExperienceData.m_ExperienceCardInfo.m_HasUsedTime < SystemManager.SysMgr.m_ExperienceMaxUsedTime);
		if(m_HasExperienceCard)
		{
			// Added first so it takes toggle row 0, with caption index 4, sell index 100 and price
			// 0; the tiers that follow use indices 0 to 3, equal to their sell indices.
			AddCartPrice(4, 100, 0);
		}

        if (m_mallGoods.m_nPrice > 0)
        {
            AddCartPrice(0, 0, m_mallGoods.m_nPrice);
        }

        if (m_mallGoods.m_nPrice1 > 0)
        {
            AddCartPrice(1, 1, m_mallGoods.m_nPrice1);
        }
        if (m_mallGoods.m_nPrice2 > 0)
        {
            AddCartPrice(2, 2, m_mallGoods.m_nPrice2);
        }
        if (m_mallGoods.m_nPrice3 > 0)
        {
            AddCartPrice(3, 3, m_mallGoods.m_nPrice3);
        }

        // Example: a card plus all four tiers gives 5 options, capped at labelCount + 1 = 4;
        // without the card, four tiers cap at 3, so m_nPrice3 gets no row.
        actualCount = m_ListCartPrice.Count;
		
		if(m_HasExperienceCard)
		{
			if (actualCount > (labelCount + 1))
			{
				actualCount = (labelCount + 1);
			}			
		}
		else
		{
	        if (actualCount > labelCount)
	        {
	            actualCount = labelCount;
	        }			
		}

		CartPrice cPrice  = null;

        for (int i = 0; i < actualCount; i++)
        {
			cPrice = m_ListCartPrice[i];
            m_ListCartGoodsPrice[i].gameObject.SetActive(true);

            // 背面的显示
			m_ListCartGoodsPrice[i].LabelPrice.text = numbersLabel[cPrice.m_Index];

            // 数据显示
			m_ListCartGoodsPrice[i].LabelPriceChoosed.text = numbersLabel[cPrice.m_Index];

        }
        // Hides rows left over from a previous good that had more options.
        for (int i = actualCount; i < m_ListCartGoodsPrice.Count; i++)
        {
            m_ListCartGoodsPrice[i].gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// index picks the caption in numbersLabel, sellIndex is what CalculatePrice writes into
	/// m_nIndexInMap, and price is the amount for that option.
	/// </summary>
	void AddCartPrice(int index, int sellIndex, uint price)
	{
		CartPrice cPrice = new CartPrice();
		cPrice.m_Index = index;
		cPrice.m_SellIndex = sellIndex;
		cPrice.m_Price = price;
		m_ListCartPrice.Add(cPrice);
	}

	/// <summary>
	/// Only the first actualCount rows are scanned, and the first checked one wins; if none is
	/// checked, the prices and m_nIndexInMap keep their last values.
	/// </summary>
	void CalculatePrice()
	{
		for (int i = 0; i < actualCount; i++)
		{
			if (m_ListCartGoodsPrice[i].CheckBoxPrice.isChecked)
			{
				CalculatePrice(m_ListCartPrice[i].m_Price);
				// Cast to byte; the sell indices used here (0 to 3 and 100) all fit.
				m_mallGoods.m_nIndexInMap = (byte)m_ListCartPrice[i].m_SellIndex;
				break;
			}
		}
	}

	/// <summary>
	/// Splits one option's price into currencies. The MallUtil checks are tried in the order
	/// coupon, only-M, all gold coin, all MBbind, and the first that holds decides. originGP keeps
	/// the undiscounted price in the same slot as actualGP.
	/// </summary>
	void CalculatePrice(uint priceM)
    {
        nActualPrice = priceM;
        nOriginPrice = priceM;
        nCouponPrice = priceM;

        if (MallUtil.IsCoupon(m_mallGoods))
        {
            // Example: price 200 with CouponRate 30 gives nCouponPrice 60 and nActualPrice 140, so
            // actualGP is (0, 60, 140) and originGP is (0, 60, 200); the float result is truncated
            // by the uint cast.
            nCouponPrice = (uint)((nActualPrice * CouponRate) / 100.0f);
            nActualPrice = nActualPrice - nCouponPrice;

            actualGP = new GoodsPrice(0, nCouponPrice, nActualPrice);
            originGP = new GoodsPrice(0, nCouponPrice, nOriginPrice);
        }
        else if (MallUtil.IsOnlyM(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                // Example: price 200 with Rebate 80 gives 160; the true flag marks both prices as
                // rebated.
                nActualPrice = (uint)((nActualPrice * Rebate) / 100.0f);
                actualGP = new GoodsPrice(nActualPrice, 0, 0, true);
                originGP = new GoodsPrice(nOriginPrice, 0, 0, true);
            }
            else
            {
                actualGP = new GoodsPrice(nActualPrice, 0, 0);
                originGP = new GoodsPrice(nOriginPrice, 0, 0);
            }
        }
        else if (MallUtil.CanUseAllGoldCoin(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                nActualPrice = (uint)((nActualPrice * Rebate) / 100.0f);
                actualGP = new GoodsPrice(0, nActualPrice, 0, true);
                originGP = new GoodsPrice(0, nOriginPrice, 0, true);
            }
            else
            {
                actualGP = new GoodsPrice(0, nActualPrice, 0);
                originGP = new GoodsPrice(0, nOriginPrice, 0);
            }
        }
        else if (MallUtil.CanUseAllMBbind(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                nActualPrice = (uint)((nActualPrice * Rebate) / 100.0f);
                actualGP = new GoodsPrice(0, 0, nActualPrice, true);
                originGP = new GoodsPrice(0, 0, nOriginPrice, true);
            }
            else
            {
                actualGP = new GoodsPrice(0, 0, nActualPrice);
                originGP = new GoodsPrice(0, 0, nOriginPrice);
            }
        }
        else
        {
            // No branch matched, so actualGP and originGP keep their previous values, and those
            // are still drawn below.
            UnityEngine.Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + m_mallGoods.m_nType);
        }
        // Only the actual price is drawn; originPrice stays as Clear left it.
        actualGP.ToText(actualPrice, actualPrice.font, m_iconMB, m_iconMBbind, m_iconGlodCoin);
    }

    /// <summary>
    /// Toggle callback. The price and sell index are updated before the parent's Calculate runs;
    /// deactivation does nothing.
    /// </summary>
    void OnActivate(bool activatied)
    {
        if (activatied)
        {
            CalculatePrice();
            cartCtl.Calculate();
        }
    }

    /// <summary>
    /// Removes this good by its type id, then asks the parent to recalculate.
    /// </summary>
    void OnClickDelete()
    {
        cartCtl.DeleteCartGoods(this.GoodsId);
        cartCtl.Calculate();
    }

    #endregion

    #region 初始化价格
    void ConfigNumbersLabel()
    {
        numbersLabel = MallUtil.GetNumsLabel(m_mallGoods);
    }
    #endregion

    #region 刷新特效input信息
    /// <summary>
    /// Two exclusive paths. A cloth not flagged as old-effect shows its effect level and colour
    /// sprite; otherwise, an item with an expandable seal shows the seal level and part sprite. Any
    /// other item, or a null good, hides the badge.
    /// </summary>
    void RefreshClothEffect(LoveDance.Client.Network.Mall.MallGood mallGood)
    {
        UInt16 nEffectLevel = 0;
        string clothPartSpriteName = string.Empty;
        bool bClothEffect = false;

        if (mallGood != null)
        {
            // Requires m_ItemInfo to be set whenever mallGood is not null.
            if ((false == mallGood.m_ItemInfo.m_bIsOldEffectCloth) && mallGood.m_ItemInfo.IsCloth())
            {
                ClothEffectInfo clothEffectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(mallGood.m_ItemInfo.m_nClothEffect);
                if (null != clothEffectInfo)
                {
                    nEffectLevel = clothEffectInfo.m_Level;
                    bClothEffect = true;
                }
                
                // 颜色
                if (mallGood.m_ItemInfo.m_ClothColor > 0)
                {
                    bClothEffect = true;
                }
                // The colour sprite name is set whether or not the colour is above 0. A colour
                // above 0 alone shows the badge, and the level sprite is then hidden if no effect
                // info supplied a level.
                clothPartSpriteName = ClothEffectData.GetClothColorSpriteName((ClothEffectSevenColorType)mallGood.m_ItemInfo.m_ClothColor);
            }
            else if (mallGood.m_ItemInfo.IsEffectSealExpandable())
            {
                // 装备同款印记
                 ClothEffectSealInfo effectSealInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(mallGood.m_ItemInfo.m_nType);
                if (null != effectSealInfo)
                {
                    nEffectLevel = effectSealInfo.Level;
                    bClothEffect = true;

                    clothPartSpriteName = ClothEffectData.GetSealPartSpriteName(effectSealInfo.ClothType);
                }
            }
        }

		if (m_EffectGo != null)
		{
            m_EffectGo.SetActive(bClothEffect);
		}

        if (bClothEffect)
        {
            if (null != m_SpriteEffectLevel)
            {
                // A level of 0 hides the level sprite, e.g. for a coloured cloth with no effect
                // info.
                m_SpriteEffectLevel.gameObject.SetActive((nEffectLevel != 0));
                if (0 != nEffectLevel)
                {
                    // The sprite name is the prefix plus the level number, and the scale follows
                    // that sprite's size in its atlas.
                    string spriteName = "fys_" + nEffectLevel;
                    m_SpriteEffectLevel.spriteName = spriteName;
                    m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, spriteName);
                }
            }
            if (null != m_SpriteEffectType)
            {
                m_SpriteEffectType.spriteName = clothPartSpriteName;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, clothPartSpriteName);
            }
        }
    }
    #endregion
    #endregion

    #region 数据

    /// <summary>
    /// One price option of the row; see AddCartPrice for what each field holds.
    /// </summary>
    class CartPrice
	{
		public int m_Index = 0;
		public int m_SellIndex = 0;
		public UInt32 m_Price = 0;
	}

    /// <summary>
    /// A price split into three currency amounts (M, G and Mbind) plus a rebate flag; none of them
    /// can change after construction.
    /// </summary>
    public class GoodsPrice
    {
        UInt32 priceM = 0;
        UInt32 priceG = 0;
        UInt32 priceMbind = 0;

        bool rebate = false;

        public GoodsPrice()
        {
        }

        public GoodsPrice(UInt32 m, UInt32 g, UInt32 mbind)
        {
            priceM = m;
            priceG = g;
            priceMbind = mbind;
        }

        public GoodsPrice(UInt32 m, UInt32 g, UInt32 mbind, bool r)
        {
            priceM = m;
            priceG = g;
            priceMbind = mbind;

            rebate = r;
        }

        public bool IsRebate
        {
            get { return rebate; }
        }

        public UInt32 PriceM
        {
            get { return priceM; }
        }

        public UInt32 PriceG
        {
            // UInt32.MaxValue reads as 0 here, but both ToText methods use the private field
            // unchanged.
            get { return priceG == UInt32.MaxValue ? 0 : priceG; }
        }

        public UInt32 PriceMbind
        {
            get { return priceMbind; }
        }

        /// <summary>
        /// Plain-text form: each non-zero amount followed by its currency tip text, in the order M,
        /// Mbind, G; all zero gives an empty string.
        /// </summary>
        public string ToText()
        {
            string text = string.Empty;
            if (priceM > 0)
            {
                text = text + priceM + LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Mcoin");
            }
            if (priceMbind > 0)
            {
                text = text + priceMbind + LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Goods_MbindCoin");
            }
            if (priceG > 0)
            {
                text = text + priceG + LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Gold");
            }
            return text;
        }

        /// <summary>
        /// Writes the amounts into label as numbers padded with spaces and moves each currency
        /// sprite into the middle of its padding. Every sprite width comes from glodSprite's x
        /// scale times spriteScale. The label's z is replaced by mbSprite's z, so the sprites and
        /// the text share one depth.
        /// </summary>
        public void ToText(UILabel label, UIFont font, UISprite mbSprite, UISprite mbbindSprte, UISprite glodSprite, float spriteScale = 1.5f)
        {
            Vector3 oriPos = (label.transform).localPosition;
            oriPos.z = mbSprite.transform.localPosition.z;
            string text = string.Empty;
            float textLenth = 0;
            string blankText = string.Empty;
            float priceTxtLength = 0;
            float spriteLength = 0f;

            // 数字最小化为0的问题，用一个bool变量来解决。
            bool isPureGold = true;

            if (priceM > 0)
            {
                isPureGold = false;
                ParseText(out blankText, out priceTxtLength, out spriteLength
                 ,priceM, label, glodSprite.transform.localScale.x * spriteScale);
                text = text + priceM + blankText;
                textLenth = textLenth + priceTxtLength + spriteLength;

                Vector3 oriPosPrice = oriPos;
                mbSprite.gameObject.SetActive(true);
                // The running length minus half the padding centres the sprite in its gap; e.g.
                // with origin x 0, number width 30 and padding 18, the sprite lands at 39.
                oriPosPrice.x = oriPosPrice.x + textLenth - spriteLength / 2f;
                mbSprite.transform.localPosition = oriPosPrice;              
            }
            else
            {
                mbSprite.gameObject.SetActive(false);
            }

            if (priceMbind > 0)
            {
                isPureGold = false;
                ParseText(out blankText, out priceTxtLength, out spriteLength
                , priceMbind, label, glodSprite.transform.localScale.x * spriteScale);
                text = text + priceMbind + blankText;
                textLenth = textLenth + priceTxtLength + spriteLength;

                Vector3 pos = oriPos;
                mbbindSprte.gameObject.SetActive(true);
                pos.x = pos.x + textLenth - spriteLength / 2f;                
                mbbindSprte.transform.localPosition = pos;                
            }
            else
            {
                mbbindSprte.gameObject.SetActive(false);
            }

            if (priceG > 0)
            {
                isPureGold = false;
                ParseText(out blankText, out priceTxtLength, out spriteLength
                , priceG, label, glodSprite.transform.localScale.x * spriteScale);
                text = text + priceG + blankText;
                textLenth = textLenth + priceTxtLength + spriteLength;

                Vector3 pos = oriPos;
                glodSprite.gameObject.SetActive(true);
                pos.x = pos.x + textLenth - spriteLength / 2f;
                glodSprite.transform.localPosition = pos;
            }
            else
            {
                glodSprite.gameObject.SetActive(false);
            }

            // 如果各种都是0
            if (isPureGold)
            {
                // No amount is above zero, so the label shows 0; every branch above took its else,
                // so all three sprites are hidden.
                text = "0";
            }

            label.text = text;
        }

        /// <summary>
        /// Measures priceCoin's printed width in label units and builds blank padding wide enough
        /// for a sprite. Spaces are added while their total font width stays within spriteScale /
        /// labelScale; e.g. blank width 4, labelScale 1 and sprite width 15 give three spaces (12),
        /// since a fourth would reach 16. spriteLength returns the padding width scaled by
        /// labelScale, and a null label or font, or a zero price, leaves all outputs empty or zero.
        /// </summary>
        void ParseText(out string blankTxt, out float priceTxtLength, out float spriteLength, float priceCoin, UILabel label, float spriteScale)
        {
            blankTxt = string.Empty;
            priceTxtLength = 0;
            spriteLength = 0;

            if (label == null || label.font == null)
            {
                UnityEngine.Debug.LogError("CartUnit ParseText error, label or font or can not be null.");
                return;
            }

            if (priceCoin > 0)
            {
                float labelScale = label.transform.localScale.x;
                string blank = " ";
                priceTxtLength = label.font.CalculatePrintedSize(priceCoin.ToString(), label.supportEncoding, label.symbolStyle).x * labelScale;

				float currentLength = 0;
                float spriteLen = spriteScale / labelScale;
                float blankLength = label.font.CalculatePrintedSize(blank, label.supportEncoding, label.symbolStyle).x;

				while (true)
                {
                    currentLength = currentLength + blankLength;
					if (currentLength > spriteLen)
					{
						break;
					}
					blankTxt = blankTxt + blank;
					spriteLength = spriteLength + blankLength * labelScale;
				}

            }
            else
            {
				UnityEngine.Debug.LogWarning("CartUnit parseText warning,price coin can not be 0.");
			}
        }

        /// <summary>
        /// Single-sprite variant: the three amounts are summed (e.g. 10 + 5 + 0 shows 15), and the
        /// text is returned for the caller to assign instead of being written to the label. Here
        /// the sprite sits at the text width plus half the padding. A zero total returns an empty
        /// string and leaves the sprite as it was.
        /// </summary>
        public string ToTextOnlyM(UILabel label, UISprite mbSprite, float spriteScale = 1.5f)
        {
            float priceTotal = priceM + priceG + priceMbind;
            Vector3 oriPos = (label.transform).localPosition;
            oriPos.z = mbSprite.transform.localPosition.z;
            string text = string.Empty;

            string blankText = string.Empty;
            float priceTxtLength = 0;
            float spriteLength = 0;

            if (priceTotal > 0)
            {
                ParseText(out blankText, out priceTxtLength, out spriteLength
                , priceTotal, label, mbSprite.transform.localScale.x * spriteScale);
                text = text + priceTotal + blankText;

                Vector3 oriPosPrice = oriPos;
                mbSprite.gameObject.SetActive(true);
                oriPosPrice.x = oriPosPrice.x + priceTxtLength + spriteLength / 2f;
                mbSprite.transform.localPosition = oriPosPrice;
            }

            return text;
        }

        /// <summary>
        /// Adds slot by slot, reading G through PriceG so that a UInt32.MaxValue marker counts as 0
        /// (MaxValue + 5 gives 5); the result never carries the rebate flag.
        /// </summary>
        public static GoodsPrice operator +(GoodsPrice l, GoodsPrice r)
        {
            return new GoodsPrice(l.priceM + r.priceM, l.PriceG + r.PriceG, l.PriceMbind + r.PriceMbind);
        }
    }

    #endregion
}
