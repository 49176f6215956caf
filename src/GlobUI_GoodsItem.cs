/*
 * Shows one reward or goods entry in a draggable list: an icon loaded asynchronously, a name
 * label, a second label for count, amount or remaining time, and optional VIP and suit-effect
 * badges. Each main InitGlobItem overload first calls FreeResourcesAll to release the icon held
 * from the previous fill. It then looks up static item data, starts the icon load with
 * LoadIconFinish as callback, and fills the labels, the button state, the not-downloaded marker
 * and the effect badge. m_CurItemInfo and m_CurIconName record which icon key is held so it can be
 * released on refill or in OnDisable. Clicks show the item's intro or, for content outside a New
 * package, offer a download.
 */
using System;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;

public class GlobUI_GoodsItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_NameLabel;                // 物品

    [SerializeField]
    private UILabel m_OtherLabel;               // [描述]

    [SerializeField]
    public UITexture m_IconSprite;               // 物品

    [SerializeField]
    private Texture2D m_DefaultTexture;          // 默认图标
    [SerializeField]
    private UIDragPanelContents m_PanelContent;

    [SerializeField]
    private UIImageButton m_Button;

    [SerializeField]
    private GameObject m_NoneRes;               // 未下载异形

    [SerializeField]
    private UISprite m_VipIconSprite;               // VIP图标

    [SerializeField]
    private GameObject m_EffectGo;               // 套装特效

    [SerializeField]
    private UISprite m_SpriteEffectType;               // 套装特效类型

    [SerializeField]
    private UISprite m_SpriteEffectLevel;               // 套装特效等级

    /// <summary>
    /// Static data of the shown item, set by the item-ID and numeric-type fills and null after a
    /// free-form fill or a release. Its m_strIcon is the key passed back to
    /// IconLoader.ReleaseTexture, and OnClickEvent does nothing while it is null.
    /// </summary>
    private CItemInfo m_CurItemInfo = null;

    /// <summary>
    /// Icon key of a free-form fill, kept separately because such entries have no item info to
    /// release by.
    /// </summary>
    private string m_CurIconName = null;

    /// <summary>
    /// Backing flag for IsVipReward; OnDisable hides the VIP icon but leaves this value as it was.
    /// </summary>
    private bool m_IsVipReward = false;

    public CItemInfo CurItemInfo
    {
        get
        {
            return m_CurItemInfo;
        }
    }

    public override UIDragPanelContents DragPanelContents
    {
        get
        {
            return m_PanelContent;
        }
    }

    public bool IsVipReward
    {
        get
        {
            return m_IsVipReward;
        }
        set
        {
            // Stores the flag and shows or hides the VIP icon to match; Awake starts the icon
            // hidden.
            m_IsVipReward = value;
            if (null != m_VipIconSprite)
            {
                m_VipIconSprite.gameObject.SetActive(m_IsVipReward);
            }
        }
    }

    void Awake()
    {
        if (null != m_VipIconSprite)
        {
            m_VipIconSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Labels switch to the shared global UI font once the entry starts.
    /// </summary>
    void Start()
    {
        if (null != m_NameLabel)
        {
            m_NameLabel.font = GlobalValue.s_UIFont;
        }

        if (null != m_OtherLabel)
        {
            m_OtherLabel.font = GlobalValue.s_UIFont;
        }
    }

    /// <summary>
    /// Height is the y size of the BoxCollider on the button, or 0 when the button has no collider.
    /// </summary>
    public float GetHeight()
    {
        BoxCollider boxCollider = m_Button.GetComponent<BoxCollider>();
        if (null != boxCollider)
        {
            return boxCollider.size.y;
        }

        return 0.0f;
    }

    public void SetNameShadowStyle(Color shadowColor, UILabel.Effect effStyle)
    {
        if (null == m_NameLabel)
        {
            return;
        }

        m_NameLabel.effectColor = shadowColor;
        m_NameLabel.effectStyle = effStyle;
    }

    public void SetNameTextColor(Color txtColor)
    {
        if (null == m_NameLabel)
        {
            return;
        }

        m_NameLabel.color = txtColor;
    }

    /// <summary>
    /// hasScale toggles a UIButtonScale on this object if one is present, and isBtnEnable sets the
    /// button's enabled state. ResetState restores both to true.
    /// </summary>
    public void SetState(bool hasScale, bool isBtnEnable)
    {
        UIButtonScale btnScale = GetComponent<UIButtonScale>();
        if (null != btnScale)
        {
            btnScale.enabled = hasScale;
        }
        if (null != m_Button)
        {
            m_Button.isEnabled = isBtnEnable;
        }
    }

    public void ResetState()
    {
        SetState(true, true);
    }

    public void InitExp(int nExp)
    {
        InitGlobItem(ItemNumerical_Type.EXP, nExp);
    }

    public void InitMcoin(int mcoin)
    {
        InitGlobItem(ItemNumerical_Type.MCoin, mcoin);
    }

    public void InitMbindcoin(int mbCoin)
    {
        InitGlobItem(ItemNumerical_Type.MBCoin, mbCoin);
    }

    /// <summary>
    /// Shows the currency name by default. With the two-argument form and false, SetName is skipped
    /// and the name label keeps its previous text.
    /// </summary>
    public void InitMoney(int money)
    {
        InitMoney(money, true);
    }

    public void InitMoney(int money, bool isShowName)
    {
        InitGlobItem(ItemNumerical_Type.Money, money, isShowName);
    }

    /// <summary>
    /// Shows a placeholder entry with the mysterious-reward tips text and a disabled button. It
    /// does not call FreeResourcesAll, so the icon and m_CurItemInfo from an earlier fill stay in
    /// place.
    /// </summary>
    public void InitMysterious()
    {
        SetName(SystemTips.GetTipsContent("Festival_Mysterious"));
        SetOther(string.Empty);
        if (null != m_Button)
        {
            m_Button.isEnabled = false;
        }

        if (null != m_NoneRes)
        {
            m_NoneRes.SetActive(false);
        }
    }

    public void InitGlobItem(uint itemId)
    {
        // -1 as the valid time makes GetTimeStr return the forever text for non-stackable items,
        // but the following SetOther clears the second label for every item anyway.
        InitGlobItem(itemId, 0, -1);
        SetOther(string.Empty);
    }

    public void InitGlobItem(ItemNumerical_Type numType, int nValue)
    {
        InitGlobItem(numType, nValue, true);
    }

    /// <summary>
    /// Fills the entry for a currency or experience value. The name in item data is treated as a
    /// tips key here, unlike the item-ID fill, which shows m_strName directly. A value of 500 shows
    /// "x500", while zero or a negative value leaves the second label empty. The button is
    /// disabled.
    /// </summary>
    public void InitGlobItem(ItemNumerical_Type numType, int nValue, bool isShowName)
    {
        FreeResourcesAll();
        CItemInfo itemData = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByNumType(numType);
        if (null != itemData)
        {
            m_CurItemInfo = itemData;
            IconLoader.LoadTextureAsync(itemData.m_strIcon, LoadIconFinish);
            if (isShowName)
            {
                SetName(SystemTips.GetTipsContent(itemData.m_strName));
            }

            if (nValue > 0)
            {
                SetOther("x" + nValue);
            }
            else
            {
                SetOther(string.Empty);
            }
        }
        else
        {
            Debug.LogError("CItemInfo can not be null. Num Type : " + numType);
        }

        if (null != m_Button)
        {
            m_Button.isEnabled = false;
        }

        if (null != m_NoneRes)
        {
            m_NoneRes.SetActive(false);
        }

        // Passing 0 hides the effect badge unless static data holds an item with ID 0.
        RefreshClothEffect(0);
    }

    /// <summary>
    /// Callback for IconLoader.LoadTextureAsync. It receives the icon key, fetches the loaded
    /// texture and falls back to m_DefaultTexture when none is available.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (null != tex)
        {
            SetIcon(tex);
        }
        else
        {
            SetIcon(m_DefaultTexture);
        }
    }

    /// <summary>
    /// An item with its default duration.
    /// </summary>
    public void InitGlobItem(uint itemId, ushort itemCount)
    {
        InitGlobItem(itemId, itemCount, 0);
    }

    /// <summary>
    /// Fills the entry from an item ID. Stackable items show the count with a unit, for example 5
    /// followed by the unit tip. Other items show remaining time from GetTimeStr, where 0 means the
    /// item's default duration and -1 means forever.
    /// </summary>
    public void InitGlobItem(uint itemId, ushort itemCount, int validTime)
    {
        FreeResourcesAll();

        // Becomes false for cloth that is not in a New package. It only drives the m_NoneRes
        // marker; the button itself is enabled for every item-ID fill.
        bool isBtnEnable = true;
        CItemInfo itemData = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(itemId);
        if (null != itemData)
        {
            IconLoader.LoadTextureAsync(itemData.m_strIcon, LoadIconFinish);

            m_CurItemInfo = itemData;

            SetName(itemData.m_strName);
            if (itemData.IsExpandable())
            {
                SetOther(itemCount + SystemTips.GetTipsContent("ItemBag_Unit"));
            }
            else
            {
                string timeStr = GetTimeStr(validTime, itemData);
                SetOther(timeStr);
            }


            if ((CommonValue.s_PackageType == Package_Type.New) && !itemData.m_bIsNew && itemData.IsCloth())
            {
                isBtnEnable = false;
            }
        }
        else
        {
            Debug.LogError("CItemInfo can not be null. ItemId : " + itemId.ToString());
        }

        if (null != m_Button)
        {
            m_Button.isEnabled = true;
        }

        if (null != m_NoneRes)
        {
            m_NoneRes.SetActive(!isBtnEnable);
        }

        // The real ID lets RefreshClothEffect show the suit-effect level for cloth and effect
        // seals.
        RefreshClothEffect(itemId);
    }

    /// <summary>
    /// Turns seconds into day, hour and minute text. When there are days, only days and hours are
    /// shown and minutes are dropped; otherwise hours and minutes are shown. Example: 90061 gives
    /// day 1, hour 1, minute 1 and shows day and hour, while 5400 gives hour 1, minute 30. Negative
    /// values other than -1 give an empty string, as does a duration under one minute.
    /// </summary>
    private string GetTimeStr(int validTime, CItemInfo itemInfo)
    {
        string returnStr = string.Empty;
        
        if (validTime >= 0)
        {
            // 0 asks for the item's default duration m_nMatune; if that is also 0, the result is
            // empty.
            if (0 == validTime)
            {
                // 默认时间
                validTime = itemInfo.m_nMatune;
            }

            int nTimeDay = validTime / (24 * 60 * 60);
            int nTimeHour = (validTime % (24 * 60 * 60)) / (60 * 60);
            int nTimeMinute = (validTime % (60 * 60)) / 60;

            if (nTimeDay > 0)
            {
                returnStr += nTimeDay.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                if (nTimeHour > 0)
                {
                    returnStr += nTimeHour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
            }
            else
            {
                if (nTimeHour > 0)
                {
                    returnStr += nTimeHour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }

                if (nTimeMinute > 0)
                {
                    returnStr += nTimeMinute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
        }
        else if (-1 == validTime)
        {
            returnStr = SystemTips.GetTipsContent("ItemBag_Forever");
        }
        return returnStr;
    }

    /// <summary>
    /// Free-form entry with caller-given icon and name. m_CurItemInfo stays null; the icon name is
    /// kept in m_CurIconName, which FreeResourcesAll releases.
    /// </summary>
    public void InitGlobItem(string iconName, string describeName, uint itemCount)
    {
        FreeResourcesAll();
        // Recorded before loading so that FreeResourcesAll can release this key on the next fill
        // or on disable.
        m_CurIconName = iconName;
        IconLoader.LoadTextureAsync(iconName, LoadIconFinish);
        SetName(describeName);
        SetOther(itemCount.ToString() + SystemTips.GetTipsContent("ItemBag_Unit"));
        if (null != m_Button)
        {
            m_Button.isEnabled = false;
        }

        if (null != m_NoneRes)
        {
            m_NoneRes.SetActive(false);
        }

        RefreshClothEffect(0);
    }

    public void SetDragPanelContents(UIDraggablePanel panel)
    {
        if (null != m_PanelContent)
        {
            m_PanelContent.draggablePanel = panel;
        }
    }

    private void SetName(string val)
    {
        if (null != m_NameLabel)
        {
            m_NameLabel.text = val;
        }
    }

    private void SetOther(string val)
    {
        if (null != m_OtherLabel)
        {
            m_OtherLabel.text = val;
        }
    }

    /// <summary>
    /// The icon transform is rescaled from the texture through CommonFunc.GetTextureScale on every
    /// call, including when the default texture is restored.
    /// </summary>
    private void SetIcon(Texture spName)
    {
        m_IconSprite.mainTexture = spName;
        m_IconSprite.transform.localScale = CommonFunc.GetTextureScale(spName);
    }

    /// <summary>
    /// Entries without item info, such as free-form fills, ignore the click. In a New package,
    /// items not flagged m_bIsNew get a yes/no box whose yes path calls OnDownPackageCallBk to open
    /// the package download. Otherwise an OK box shows the item intro.
    /// </summary>
    private void OnClickEvent()
    {    
        if (null != m_CurItemInfo)
        {
            if ((CommonValue.s_PackageType == Package_Type.New) && !m_CurItemInfo.m_bIsNew)
            {
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize}), OnDownPackageCallBk, null);
            }
            else
            {                
                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(m_CurItemInfo.m_strIntro, null);
            }
        }
    }

    /// <summary>
    /// Restores the default texture first, then releases the item's icon key together with the same
    /// callback that was registered when loading.
    /// </summary>
    private void FreeResourcesByItem()
    {
        if (null != m_CurItemInfo)
        {
            SetIcon(m_DefaultTexture);
            IconLoader.ReleaseTexture(m_CurItemInfo.m_strIcon, LoadIconFinish);
            m_CurItemInfo = null;
        }
    }

    /// <summary>
    /// Releases both kinds of held icon. It is called at the start of every icon-loading
    /// InitGlobItem overload and from OnDisable, so a reused entry holds at most one icon.
    /// </summary>
    private void FreeResourcesAll()
    {
        FreeResourcesByItem();
        if (null != m_CurIconName)
        {
            SetIcon(m_DefaultTexture);
            IconLoader.ReleaseTexture(m_CurIconName, LoadIconFinish);
            m_CurIconName = null;
        }
    }

    /// <summary>
    /// Disabling the entry releases its icon and hides the VIP icon, so a re-enabled entry needs a
    /// fresh Init call to show an icon again.
    /// </summary>
    void OnDisable()
    {
        FreeResourcesAll();
        if (null != m_VipIconSprite)
        {
            m_VipIconSprite.gameObject.SetActive(false);
        }
    }

    private void OnDownPackageCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }

    /// <summary>
    /// Shows the suit-effect badge. Cloth takes its level from the effect referenced by
    /// m_nClothEffect and uses a fixed star sprite. Effect-seal items take both level and part
    /// sprite from the seal info keyed by m_nType. A level of 3 selects sprite "fys_3". Level 0,
    /// including an ID with no item data, hides m_EffectGo and leaves the badge sprites as they
    /// were.
    /// </summary>
    private void RefreshClothEffect(uint itemId)
    {
        ushort level = 0;
        string typeSprName = string.Empty;
        CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(itemId);
        if (null != itemInfo)
        {
            if (itemInfo.IsCloth())
            {
                LoveDance.Client.Data.ClothEffect.ClothEffectInfo effInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(itemInfo.m_nClothEffect);
                if (null != effInfo)
                {
                    level = effInfo.m_Level;
                }

                typeSprName = "dengji_xing";
            }
            else if (itemInfo.IsEffectSealExpandable())
            {
                LoveDance.Client.Data.ClothEffect.ClothEffectSealInfo effInfo = LoveDance.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(itemInfo.m_nType);
                if (null != effInfo)
                {
                    level = effInfo.Level;
                    typeSprName = LoveDance.Client.Logic.ClothEffect.ClothEffectData.GetSealPartSpriteName(effInfo.ClothType);
                }
            }
        }

        if (null != m_EffectGo)
        {
            m_EffectGo.SetActive(0 != level);
        }

        if (0 != level)
        {
            if (null != m_SpriteEffectLevel)            
            {
                // Each sprite's scale follows its size in its atlas, through
                // GlobalFunc.SpriteScale.
                string spName = "fys_" + level;
                m_SpriteEffectLevel.spriteName = spName;
                m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, spName);
            }

            if (null != m_SpriteEffectType)
            {
                m_SpriteEffectType.spriteName = typeSprName;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, typeSprName);
            }
        }
    }
}
