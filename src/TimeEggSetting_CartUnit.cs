/*
 * One cart slot in the egg settings screen. It shows the chosen gift with its icon, name, up to
 * three duration checkboxes, a discounted price and a cloth-effect badge. OnInit with goods
 * different from the current ones releases the old icon and runs Init. Init clears the slot,
 * builds the price options, loads the icon asynchronously and refreshes the badge. Null goods
 * reset the slot to its default look. Price work ends in NoticeCalculate, which asks
 * m_EggSettingCtrl to recompute. Delete and disable both reset the slot, and delete also reports
 * gift 0 to the settings controller.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Loader;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Logic.ClothEffect;

public class TimeEggSetting_CartUnit : MonoBehaviour
{
    [SerializeField]
    TimeEggSetting_Ctrl m_EggSettingCtrl;

    [SerializeField]
    UITexture goodsIcon;

    [SerializeField]
    UISprite tagIcon;

    [SerializeField]
    UILabel goodsName;

    [SerializeField]
    UICheckbox sevenDays;

    [SerializeField]
    UICheckbox thirtyDays;

    [SerializeField]
    UICheckbox forever;

    [SerializeField]
    UILabel sevenLabel;

    [SerializeField]
    UILabel thirtyLabel;

    [SerializeField]
    UILabel foreverLabel;

    [SerializeField]
    UILabel sevenLabelChoosed;

    [SerializeField]
    UILabel thirtyLabelChoosed;

    [SerializeField]
    UILabel foreverLabelChoosed;

    [SerializeField]
    UILabel actualPrice;

    [SerializeField]
    UILabel rebate;

    [SerializeField]
    GameObject m_NoneRes;

    [SerializeField]
    Texture2D m_DefaultIcon;

    [SerializeField]
    GameObject m_DeleteBtn;

    [SerializeField]
    GameObject m_EffectGo;

    [SerializeField]
    UISprite m_SpriteEffectType;

    [SerializeField]
    UISprite m_SpriteEffectLevel;

    // The good is something, for instance, clothes, toys, and so on.
    MallGood m_mallGoods;

    /// <summary>
    /// Reads through m_mallGoods, so it is only usable while goods are set.
    /// </summary>
    CItemInfo itemInfo
    {
        get { return m_mallGoods.m_ItemInfo; }
    }

    public MallGood MallGoods
    {
        get { return m_mallGoods; }
    }

    // rebate rate
    uint Rebate
    {
        get { return m_mallGoods.m_nDiscount; }
    }

    // disct rate
    uint CouponRate
    {
        get { return m_mallGoods.m_nUseChangePercent; }
    }

    // MCoin actual price, symbol - 1, gold - 2
    private CartUnit.GoodsPrice actualGP = new CartUnit.GoodsPrice();

    // MCoin original price, symbol - 1, gold - 2
    private CartUnit.GoodsPrice originGP = new CartUnit.GoodsPrice();

    public CartUnit.GoodsPrice OriginGoodsPrice
    {
        get { return originGP; }
    }

    public CartUnit.GoodsPrice ActualGoodsPrice
    {
        get { return actualGP; }
    }


    private List<UICheckbox> checkboxes = new List<UICheckbox>();
    private List<UILabel> labels = new List<UILabel>();
    private List<UILabel> labelsChoosed = new List<UILabel>();
    private string m_AssetName = string.Empty;

    /// <summary>
    /// Maps a price slot index (0 to 3) to its price. The list holds the present slot indices in
    /// ascending order, and checkbox i stands for slot list[i].
    /// </summary>
    private Dictionary<uint, uint> prices = new Dictionary<uint, uint>();
    private List<uint> list = new List<uint>();

    private int actualCount;
    /// <summary>
    /// Three matches the three duration checkboxes and their label pairs.
    /// </summary>
    private int labelCount = 3;

    private List<string> numbersLabel = new List<string>();

    private uint nActualPrice;
    private uint nOriginPrice;

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="mallGoods">物品+钻石</param>
    public void OnInit(MallGood mallGoods)
    {
        MallGood mgds = mallGoods;
        if (mgds != null)
        {
            // The same goods passed again are ignored, which keeps the current duration choice and
            // icon.
            if (m_mallGoods != mgds)
            {
                // InitDefault sets m_AssetName to null, so after a reset there is no icon left to
                // release.
                if (m_AssetName != null)
                {
                    IconLoader.ReleaseTexture(m_AssetName, LoadTexFinish);
                }
                Init(mgds);
            }
        }
        else
        {
            InitDefault();
        }
    }

    void LoadTexFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            goodsIcon.mainTexture = tex;
            goodsIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
        }
        else
        {
            // A key with no texture falls back to the default cart icon rather than leaving the
            // old one.
            SetToDefaultTimeEggCartIcon();
            Debug.Log("TimeEggSetting_CartUnit LoadTexFinish,No Texture: " + strKey + " not exist");
        }
    }

    void Init(MallGood mallGoods)
    {
        bool hasCloth = true;
        Clear();

        m_DeleteBtn.SetActive(true);
        m_mallGoods = mallGoods;
        // Coupon use is switched off on the goods before any price is computed.
        m_mallGoods.m_bUseCoupon = false;
        goodsName.text = itemInfo.m_strName;
        CheckLabels();

        MallUtil.SetTagIconForGoods(m_mallGoods, tagIcon, false);
        // The tag icon is configured and then hidden, so it never shows in this slot.
        tagIcon.gameObject.SetActive(false);

        m_AssetName = itemInfo.m_strIcon;

        IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadTexFinish);

        // On the New package type, a cloth item not marked new turns on m_NoneRes.
        if (CommonValue.s_PackageType == Package_Type.New && itemInfo.IsCloth() && !itemInfo.m_bIsNew)
        {
            hasCloth = false;
        }

        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!hasCloth);
        }

        RefreshClothEffect(mallGoods);
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void Clear()
    {
        goodsName.text = string.Empty;
        actualPrice.text = string.Empty;
        rebate.text = string.Empty;
        sevenDays.gameObject.SetActive(false);
        thirtyDays.gameObject.SetActive(false);
        forever.gameObject.SetActive(false);
        m_DeleteBtn.SetActive(false);
        tagIcon.gameObject.SetActive(false);
    }

    void CheckLabels()
    {
        ConfigNumbersLabel();

        checkboxes.Add(sevenDays);
        checkboxes.Add(thirtyDays);
        checkboxes.Add(forever);

        labels.Add(sevenLabel);
        labels.Add(thirtyLabel);
        labels.Add(foreverLabel);

        labelsChoosed.Add(sevenLabelChoosed);
        labelsChoosed.Add(thirtyLabelChoosed);
        labelsChoosed.Add(foreverLabelChoosed);

        prices = new Dictionary<uint, uint>();
        list = new List<uint>();

        // Only slots with a positive price become options. For example, if only m_nPrice and
        // m_nPrice2 are set, the list is {0, 2} and actualCount is 2. Checkbox 0 then shows
        // numbersLabel[0] and checkbox 1 shows numbersLabel[2].
        if (m_mallGoods.m_nPrice > 0)
        {
            prices[0] = m_mallGoods.m_nPrice;
            list.Add(0);
        }
        if (m_mallGoods.m_nPrice1 > 0)
        {
            prices[1] = m_mallGoods.m_nPrice1;
            list.Add(1);
        }
        if (m_mallGoods.m_nPrice2 > 0)
        {
            prices[2] = m_mallGoods.m_nPrice2;
            list.Add(2);
        }
        if (m_mallGoods.m_nPrice3 > 0)
        {
            prices[3] = m_mallGoods.m_nPrice3;
            list.Add(3);
        }
        
        actualCount = prices.Count;
        // With all four prices set, only the first three slots get checkboxes and slot 3 is not
        // offered.
        if (actualCount > 3)
        {
            actualCount = labelCount;
        }

        for (int i = 0; i < actualCount; i++)
        {
            checkboxes[i].gameObject.SetActive(true);
            labels[i].text = numbersLabel[(int)list[i]];
            labelsChoosed[i].text = numbersLabel[(int)list[i]];
        }
        // Checks the last visible checkbox, which is the highest present price slot.
        // OnActivate(true) then prices it.
        checkboxes[actualCount - 1].isChecked = true; // default choose the most.
        OnActivate(true);
    }

    /// <summary>
    /// Each visible checkbox swaps between its plain and chosen label. If more than one is checked,
    /// the last checked one sets the price and m_nIndexInMap.
    /// </summary>
    void CalculatePrice()
    {
        for (int i = 0; i < actualCount; i++)
        {
            if (checkboxes[i].isChecked)
            {
                labels[i].gameObject.SetActive(false);
                labelsChoosed[i].gameObject.SetActive(true);
                CalculatePrice(prices[list[i]]);
                // Records on the goods which price slot the chosen duration uses.
                m_mallGoods.m_nIndexInMap = (byte)list[i];
            }
            else
            {
                labels[i].gameObject.SetActive(true);
                labelsChoosed[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// All math is unsigned integer division, which truncates. For example, with GiftRebate 80,
    /// goods rebate 90 and price 1000, the rate becomes 80*90/100 = 72 and the actual price
    /// 1000*72/100 = 720, with the origin price kept at 1000. Without a goods rebate it is
    /// 1000*80/100 = 800, and the origin price is 0.
    /// </summary>
    void CalculatePrice(uint priceM)
    {
        nActualPrice = priceM;
        nOriginPrice = priceM;

        uint rebateInTimeEgg = TimeEggData.GiftRebate;
        bool isRebate = MallUtil.IsRebate(m_mallGoods);
        if (isRebate)
        {
            rebateInTimeEgg = rebateInTimeEgg * Rebate / 100;
            nActualPrice = nActualPrice * rebateInTimeEgg / 100;
            actualGP = new CartUnit.GoodsPrice(nActualPrice, 0, 0, true);
            originGP = new CartUnit.GoodsPrice(nOriginPrice, 0, 0, true);
        }
        else
        {
            nActualPrice = nActualPrice * rebateInTimeEgg / 100;
            actualGP = new CartUnit.GoodsPrice(nActualPrice, 0, 0);
            originGP = new CartUnit.GoodsPrice(0, 0, 0);
        }

        uint priceM_Actual = actualGP.PriceM;
        actualPrice.text = priceM_Actual + SystemTips.GetTipsContent("All_MCoin");

        // The rebate text shows only when the resulting rate is below 100.
        if (rebateInTimeEgg < 100)
        {
            rebate.text = SystemTips.GetTipsContent("TimeEgg_Rebate", new string[] { string.Empty, rebateInTimeEgg.ToString() });
        }
        else
        {
            rebate.text = string.Empty;
        }
    }

    /// <summary>
    /// With false, the price is not recomputed but the controller is still told to recalculate.
    /// </summary>
    void OnActivate(bool activatied)
    {
        if (activatied)
        {
            CalculatePrice();
        }
        NoticeCalculate();
    }

    void ConfigNumbersLabel()
    {
        numbersLabel = MallUtil.GetNumsLabel(m_mallGoods);
    }

    void OnClickDelete()
    {
        if (m_EggSettingCtrl != null)
        {
            // Reports 0 as the chosen gift before the slot is cleared.
            m_EggSettingCtrl.OnChooseGiftEnd(0);
        }
        InitDefault();
        NoticeCalculate();
    }

    void InitDefault()
    {
        SetToDefaultTimeEggCartIcon();
        if (m_mallGoods != null)
        {
            // Releases by the goods' icon name when goods are set, otherwise by the last stored
            // asset name.
            IconLoader.ReleaseTexture(m_mallGoods.m_ItemInfo.m_strIcon, LoadTexFinish);
        }
        else if (m_AssetName != null)
        {
            IconLoader.ReleaseTexture(m_AssetName, LoadTexFinish);
        }
        m_mallGoods = null;
        m_AssetName = null;
        Clear();
        RefreshClothEffect(null);
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }
    }

    /// <summary>
    /// Disabling the slot always clears it back to default.
    /// </summary>
    void OnDisable()
    {
        InitDefault();
    }

    void NoticeCalculate()
    {
        if (m_EggSettingCtrl != null)
        {
            m_EggSettingCtrl.Calculate();
        }
    }

    void SetToDefaultTimeEggCartIcon()
    {
        goodsIcon.mainTexture = m_DefaultIcon;
        goodsIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultIcon);
    }

    void RefreshClothEffect(MallGood mallGood)
    {
        // A level of 0 keeps the badge hidden.
        ushort effectLevel = 0;
        string spriteName = string.Empty;

        if (mallGood != null)
        {
            if (mallGood.m_ItemInfo.IsCloth())
            {
	            ClothEffectInfo clothEffectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(mallGood.m_ItemInfo.m_nClothEffect);
	            if (clothEffectInfo != null)
	            {
	                effectLevel = clothEffectInfo.m_Level;
	            }
                // Cloth always uses the star sprite. When no effect info is found the level stays
                // 0, so the badge stays hidden anyway.
                spriteName = "dengji_xing";
            }
            else if (mallGood.m_ItemInfo.IsEffectSealExpandable())
            {
                // itemInfo reads m_mallGoods, which Init assigns before calling this, so there it
                // matches the argument.
                ClothEffectSealInfo clothEffectSealInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(itemInfo.m_nType);
                if (clothEffectSealInfo != null)
                {
                    effectLevel = clothEffectSealInfo.Level;
                    spriteName = ClothEffectData.GetSealPartSpriteName(clothEffectSealInfo.ClothType);
                }
            }
        }

        if (m_EffectGo != null)
        {
            m_EffectGo.SetActive(effectLevel == 0 ? false : true);
        }

        if (effectLevel != 0)
        {
            if (m_SpriteEffectLevel != null)
            {
                // The level sprite name is built from the level, for example level 3 gives
                // "fys_3", and its scale comes from the atlas.
                string levelName = "fys_" + effectLevel; 
                m_SpriteEffectLevel.spriteName = levelName;
                m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, levelName);
            }

            if (m_SpriteEffectType != null)
            {
                m_SpriteEffectType.spriteName = spriteName;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, spriteName);
            }
        }
    }
}
