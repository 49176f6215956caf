/*
 * Shows one mall good in a grid slot: it loads the good's icon asynchronously, lays out price
 * labels and currency icons by pay type, shows a cloth-effect badge, and switches the buy, wish,
 * undress and detail buttons. InitGoodItem is the entry point; it rebinds the slot only when it is
 * handed a different MallGood, and otherwise it only re-evaluates buttons against the mall
 * control's clicked goods. SetMallControl must run before InitGoodItem, because init, refresh and
 * clicks all dereference the stored UIMallControl. DestroyGoodItem restores the default texture
 * and releases the icon, and OnDestroy calls it too. Click handlers pass dressing, undressing,
 * buying and wishing to the mall control.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.ClothEffect;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SystemSetting;
using UnityEngine;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

public class MallGoodsItem : MonoBehaviour
{
    [SerializeField] UILabel m_labelTitle = null;
    [SerializeField] UITexture m_iconGoods = null;
    [SerializeField] UISprite m_iconTag = null;

    [SerializeField] UnityEngine.GameObject m_iconRebate = null;
    [SerializeField] UnityEngine.GameObject m_iconMB = null;
    [SerializeField] UnityEngine.GameObject m_iconGlodCoin = null;

    [SerializeField] UnityEngine.GameObject m_iconMBind = null;

    [SerializeField] UnityEngine.GameObject m_GoValue1 = null;
    [SerializeField] UnityEngine.GameObject m_GoValue2 = null;

    [SerializeField] UILabel m_labelValue1 = null;
    [SerializeField] UILabel m_labelValue2 = null;

    [SerializeField] UnityEngine.GameObject m_btnUndress = null;
    [SerializeField] UnityEngine.GameObject m_btnDetail = null;

    [SerializeField] PlayMakerFSM m_FSMPopGroup = null;
    [SerializeField] PlayMakerFSM m_FSMGoodsUnit = null;

    [SerializeField] UnityEngine.GameObject m_btnBuy = null;
    [SerializeField] UnityEngine.GameObject m_btnDesire = null;

    [SerializeField] UnityEngine.GameObject m_btnPreciousInfo = null;

    [SerializeField] Texture2D m_DefaultTexture = null;
    [SerializeField] UnityEngine.GameObject m_NoRes = null;

    [SerializeField] Transform m_NewGuideItemDock = null;
    [SerializeField] Transform m_NewGuideBuyDock = null;

    [SerializeField] UnityEngine.GameObject m_EffectGo = null;
    [SerializeField] UISprite m_SpriteEffectType = null;
    [SerializeField] UISprite m_SpriteEffectLevel = null;

    /// <summary>
    /// Layout positions captured in Awake, so InitCoinLabel can put labels and icons back before
    /// each reuse of the slot; without the reset, the vertical shifts below would add up across
    /// goods.
    /// </summary>
    Vector3 mOriLabelVal2Pos = Vector3.zero;
    Vector3 mOriIconMBPos = Vector3.zero;
    Vector3 mOriIconMBbindPos = Vector3.zero;
    Vector3 mOriIconGlodCoinPos = Vector3.zero;

    Vector3 m_OriIconGoodsPos = Vector3.zero;

    /// <summary>
    /// The good currently shown. It is null until InitGoodItem and again after DestroyGoodItem, and
    /// ItemInfo and GoodsPrice read it with no null check.
    /// </summary>
    MallGood m_mallGood = null;

    private UIMallControl m_UIMallCtrl = null;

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

    /// <summary>
    /// Runs before any layout change, so the stored positions are the prefab's own values.
    /// </summary>
    void Awake()
    {
        mOriLabelVal2Pos = m_GoValue2.transform.localPosition;
        mOriIconMBPos = m_iconMB.transform.localPosition;
        mOriIconMBbindPos = m_iconMBind.transform.localPosition;
        mOriIconGlodCoinPos = m_iconGlodCoin.transform.localPosition;

        m_OriIconGoodsPos = m_iconGoods.transform.localPosition;
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnDestroy()
    {
        DestroyGoodItem();
    }

    public void SetMallControl(UIMallControl mallCtrl)
    {
        m_UIMallCtrl = mallCtrl;
    }

    /// <summary>
    /// A null argument does nothing. The same instance skips the icon reload and layout and only
    /// refreshes the buttons, which is what InitMallUnitGoods relies on when a slot keeps its good.
    /// </summary>
    public void InitGoodItem(MallGood refreshData)
    {
        if (null != refreshData)
        {
            if (m_mallGood != refreshData)
            {
                InitGoodItemSelf(refreshData);
            }
            else
            {
                _RefreshAllButton();
            }
        }
    }

    /// <summary>
    /// Resets to the default texture before releasing, passing the same callback that was used to
    /// load the icon, and then clears the good so the next InitGoodItem takes the full init path.
    /// </summary>
    public void DestroyGoodItem()
    {
        if (null != m_mallGood)
        {
            SetToDefaultMallItem();
            IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);

            m_mallGood = null;
        }
    }

    public void RefreshGoodItem()
    {
        _RefreshAllButton();
    }

    /// <summary>
    /// Sizes the UITexture to the loaded texture's pixel size; for example, a 128x96 icon gives a
    /// localScale of (128, 96, 1). If the texture is missing, the default texture and its size are
    /// used instead.
    /// </summary>
    void CallBackLoadIconFinish(string strResName)
    {
        if (null != m_iconGoods)
        {
            Texture texture = IconLoader.GetTexture(strResName);
            if (texture != null)
            {
                m_iconGoods.mainTexture = texture;
                m_iconGoods.transform.localScale = new Vector3(texture.width, texture.height, 1);
            }
            else
            {
                SetToDefaultMallItem();
                Debug.Log("Texture: " + strResName + " not exist");
            }
        }
    }

    void InitGoodItemSelf(MallGood mg)
    {
        if (null != m_iconGoods)
        {
            // The new icon is requested before the previous good's icon is released further down,
            // while m_mallGood still holds the old good.
            IconLoader.LoadTextureAsync(mg.m_ItemInfo.m_strIcon, CallBackLoadIconFinish);

            bool isNotShopOld = true;
            // The no-resource marker shows only for cloth that is not flagged as new when the
            // package type is New; in every other case it is hidden.
            if ((mg != null) && 
                (mg.m_ItemInfo != null) && 
                (mg.m_ItemInfo.IsCloth()) &&
                CommonValue.s_PackageType == Package_Type.New && 
                !mg.m_ItemInfo.m_bIsNew)
            {
                isNotShopOld = false;
            }

            if (m_NoRes != null)
            {
                m_NoRes.SetActive(!isNotShopOld);
            }
        }

        if (m_mallGood != null)
        {
            IconLoader.ReleaseTexture(m_mallGood.m_ItemInfo.m_strIcon, null);
        }

        if (null != m_iconTag)
        {
            MallUtil.SetTagIconForGoods(mg, m_iconTag, true);
        }

        // Assigned before the calls below, because all of them read m_mallGood.
        m_mallGood = mg;

        InitCoinLabel();
        _InitPopButton();

        RefreshClothEffect(m_mallGood);
        _RefreshAllButton();

        //设置成可以滑动
        UIOverlappedContents overlappedCon = gameObject.GetComponent<UIOverlappedContents>();
        // When the mall is in the guide, at the GuideMall step, and this slot holds the guide's
        // target item, scrolling is turned off so the item stays under the arrow. Slots are
        // reused, so the else branch turns scrolling back on.
        if (m_UIMallCtrl.InGuide
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall
            && m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
        {
            if (overlappedCon != null)
            {
                overlappedCon.enabled = false;
            }

            m_UIMallCtrl.ShowNewGuideArrow(this.transform, m_NewGuideItemDock, GuideArrow.GuideArrowDir.T2B);
        }
        else
        {
            if (overlappedCon != null)
            {
                overlappedCon.enabled = true;
            }
        }
    }

    /// <summary>
    /// Precious goods show only the info button. The HideForIos switch also hides the wish button
    /// for all goods.
    /// </summary>
    void _InitPopButton()
    {
        m_btnBuy.SetActive(!m_mallGood.IsPrecious);
        m_btnDesire.SetActive(!m_mallGood.IsPrecious);

        m_btnPreciousInfo.SetActive(m_mallGood.IsPrecious);

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_btnDesire.SetActive(false);
        }
    }

    /// <summary>
    /// A slot counts as selected when its item type equals that of the clicked goods, so any slot
    /// showing the same item type is selected as well. With no clicked goods, no slot is selected.
    /// </summary>
    void _RefreshAllButton()
    {
        bool isSelected = false;
        if (m_UIMallCtrl.ClickedGoods != null)
        {
            isSelected = (ItemInfo.m_nType == m_UIMallCtrl.ClickedGoods.m_nType);
        }

        ShowPopGroup(isSelected);
        if (isSelected)
        {
            ShowSmallIcon();
        }
        else
        {
            HideSmallIcon();
        }
    }
    
    /// <summary>
    /// True for equippable cloth, and for equippable badges whose third type entry is 1 or 2.
    /// </summary>
    public bool CanBeUndress
    {
        get
        {
            bool bCanBeUndress = false;
            if (ItemInfo != null &&
                 ItemInfo.IsEquip())
            {
                if (ItemInfo.IsCloth())
                {
                    bCanBeUndress = true;
                }
                else if (ItemInfo.IsBadge())
                {
                    if (ItemInfo.m_anType[2] == 1 || ItemInfo.m_anType[2] == 2) //普通徽章和限定徽章为1，专有徽章为2
                    {
                        bCanBeUndress = true;
                    }
                }
            }

            return bCanBeUndress;
        }
    }

    public uint GoodsPrice
    {
        get
        {
            return m_mallGood.ShowPrice;
        }
    }

    /// <summary>
    /// The undress button takes priority; the detail button is shown only when undress is not
    /// offered.
    /// </summary>
    public void ShowSmallIcon()
    {
        if (!ShowSmallIcon_Undress())
        {
            ShowSmallIcon_Detail();
        }
    }

    /// <summary>
    /// Undress is offered when the item can be undressed, the fitting is wearing it, and the
    /// current player does not already own it in that cloth slot.
    /// </summary>
    bool ShowSmallIcon_Undress()
    {
        bool bShowUnderess = false;
        if (CanBeUndress &&
            m_UIMallCtrl.Fitting.IsCurrentFittingEquip(ItemInfo))
        {
            bShowUnderess = true;
            //装备栏里的装备是否已经装备完毕
            if (m_UIMallCtrl.Fitting.CurrentPlayerHasCurrentEquip(
                    (ItemCloth_Type)(ItemInfo.GetClothPos()), ItemInfo.m_nType))
            {
                bShowUnderess = false;
            }
        }

        if (null != m_btnUndress)
        {
            m_btnUndress.SetActive(bShowUnderess);

            // The guide's target item never shows the undress button, but the method still returns
            // true, so the detail button also stays hidden.
            if (m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
            {
                m_btnUndress.SetActive(false);
            }
        }

        return bShowUnderess;
    }

    void ShowSmallIcon_Detail()
    {
        if (null != m_btnDetail)
        {
            m_btnDetail.SetActive(true);
        }
    }

    public void HideSmallIcon()
    {
        m_btnUndress.SetActive(false);
        m_btnDetail.SetActive(false);
    }

    /// <summary>
    /// First hides every currency icon and label and puts all positions back to their Awake values;
    /// then it enables only what the good's pay type needs.
    /// </summary>
    void InitCoinLabel()
    {
        if (m_mallGood == null)
        {
            return;
        }

        m_iconMB.SetActive(false);
        m_iconMB.transform.localPosition = mOriIconMBPos;

        m_iconMBind.SetActive(false);
        m_iconMBind.transform.localPosition = mOriIconMBbindPos;

        m_iconGlodCoin.SetActive(false);
        m_iconGlodCoin.transform.localPosition = mOriIconGlodCoinPos;

        m_iconRebate.SetActive(false);

        m_GoValue1.gameObject.SetActive(false);

        m_GoValue2.gameObject.SetActive(true);
        m_GoValue2.transform.localPosition = mOriLabelVal2Pos;
        m_GoValue2.gameObject.SetActive(false);

        m_iconGoods.transform.localPosition = m_OriIconGoodsPos;

        m_labelTitle.text = ItemInfo.m_strName;

        // Precious goods hide the price as "--". Label 2 moves to the y of the MB icon's parent,
        // and the goods icon shifts by half the move. For example, an original label y of -60 and
        // a parent y of -40 give (-60 - -40) / 2 = -10, so the icon moves down 10.
        if (m_mallGood.IsPrecious)
        {
            m_iconMB.SetActive(true);
            m_GoValue2.gameObject.SetActive(true);
            m_labelValue2.text = "--";

            Vector3 valLabelPos = mOriLabelVal2Pos;
            valLabelPos.y = (m_iconMB.transform.parent.localPosition.y);

            m_GoValue2.transform.localPosition = valLabelPos;
            Vector3 iconGoodsShifting = Vector3.up * ((mOriLabelVal2Pos.y - valLabelPos.y) / 2.0f);
            m_iconGoods.transform.localPosition = m_OriIconGoodsPos + iconGoodsShifting;
        }
        else if (m_mallGood.m_nPayType == 2)//处女装修补卷（金币绑定货币均可）
        {
            m_iconGlodCoin.SetActive(true);
            Vector3 glodCoinIconShifting = m_iconGlodCoin.transform.localPosition;
            glodCoinIconShifting.y = m_iconGlodCoin.transform.localScale.y / 2.0f;
            m_iconGlodCoin.transform.localPosition = glodCoinIconShifting;

            m_iconMBind.SetActive(true);
            Vector3 iconMBindShifting = m_iconMBind.transform.localPosition;
            iconMBindShifting.y = -glodCoinIconShifting.y;
            m_iconMBind.transform.localPosition = iconMBindShifting;

            m_GoValue1.gameObject.SetActive(true);
            m_labelValue1.text = m_mallGood.m_nUseChangePercent + "%";
            m_GoValue2.gameObject.SetActive(true);
            m_labelValue2.text = GoodsPrice.ToString();
        }
        else
        {
            // Pay types 1, 3 and 4 each show a single icon. Any other value logs an error, but the
            // price is still shown.
            if (m_mallGood.m_nPayType == 1)//元宝支付
            {
                m_iconMB.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == 3)//金币支付
            {
                m_iconGlodCoin.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == 4)//绑定钻石支付
            {
                m_iconMBind.SetActive(true);
            }
            else
            {
                Debug.LogError("Invalid pay type of mall good. ID = " + ItemInfo.m_nType);
            }

            // Label 1 shows the full price and label 2 the discounted price, using integer
            // division that rounds down. For example, price 99 with discount 85 gives 8415 / 100 =
            // 84.
            if (MallUtil.IsRebate(m_mallGood))
            {
                m_iconRebate.SetActive(true);

                m_GoValue1.gameObject.SetActive(true);
                m_labelValue1.text = GoodsPrice.ToString();

                m_GoValue2.gameObject.SetActive(true);
                m_labelValue2.text = (GoodsPrice * m_mallGood.m_nDiscount / 100u).ToString();
            }
            else
            {
                // Uses the same centring as the precious branch, based on the MB icon's parent
                // even when the coin or bind icon is the one shown.
                m_GoValue2.gameObject.SetActive(true);
                m_labelValue2.text = GoodsPrice.ToString();

                Vector3 valLabelPos = mOriLabelVal2Pos;
                valLabelPos.y = (m_iconMB.transform.parent.localPosition.y);

                m_GoValue2.transform.localPosition = valLabelPos;
                Vector3 iconGoodsShifting = Vector3.up * ((mOriLabelVal2Pos.y - valLabelPos.y) / 2.0f);
                m_iconGoods.transform.localPosition = m_OriIconGoodsPos + iconGoodsShifting;
            }
        }
    }

    /// <summary>
    /// Dresses the good through the mall control first, then updates the small icons.
    /// </summary>
    void OnClickGoods()
    {
        m_UIMallCtrl.DressGoodsUnit(this);

        ShowSmallIcon();

        // During the guide, while the quest state is below 4, the wish button is hidden and the
        // arrow moves to the buy dock. Otherwise the wish button follows the same rules as
        // _InitPopButton.
        if (NewGuideData.m_GuideQuestState < 4
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall
            && m_mallGood.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
        {
            m_btnDesire.SetActive(false);
            m_UIMallCtrl.ShowNewGuideArrow(this.transform, m_NewGuideBuyDock, GuideArrow.GuideArrowDir.B2T);
        }
        else
        {
            m_btnDesire.SetActive(!m_mallGood.IsPrecious);

            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
            {
                m_btnDesire.SetActive(false);
            }
        }
    }

    void OnClickUndress()
    {
        m_UIMallCtrl.UndressGoodsUnit(this);
    }

    void OnClickDetail()
    {
        TipsBoxMgr.ShowOKTipsBox(ItemInfo.m_strIntro, null);
    }

    /// <summary>
    /// Hides the pop group and small icons before passing this slot to the mall control's buy flow;
    /// precious goods cannot be bought here.
    /// </summary>
    void OnClickBuy()
    {
        if (m_mallGood.IsPrecious)
        {
            return;
        }

        ShowPopGroup(false);
        HideSmallIcon();
        m_UIMallCtrl.BuyMallGoods(this);
    }

    void OnClickDesire()
    {
        if (m_mallGood.IsPrecious)
        {
            return;
        }

        ShowPopGroup(false);
        HideSmallIcon();
        m_UIMallCtrl.DesireMallGoods(this);
    }

    /// <summary>
    /// Precious goods reuse the detail tip in place of the buy and wish buttons.
    /// </summary>
    void OnClick_PreciousInfo()
    {
        if (!m_mallGood.IsPrecious)
        {
            return;
        }

        OnClickDetail();
    }

    /// <summary>
    /// Relies on UnityEngine.Object equality, which treats a destroyed component as null.
    /// </summary>
    bool IsAlive()
    {
        if (null == this)
        {
            Debug.LogWarning("The Goods unit is not alive now.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Drives the PlayMaker pop group with the named events "ShowPopGroup" or "Hide_Other"; nothing
    /// happens without an FSM.
    /// </summary>
    public void ShowPopGroup(bool bActive)
    {
        if (null != m_FSMPopGroup)
        {
            if (bActive)
            {
                m_FSMPopGroup.SendEvent("ShowPopGroup");
            }
            else
            {
                m_FSMPopGroup.SendEvent("Hide_Other");
            }
        }
    }

    /// <summary>
    /// Sizes the icon to the default texture's pixel dimensions, as the load callback does for real
    /// icons.
    /// </summary>
    void SetToDefaultMallItem()
    {
        m_iconGoods.mainTexture = m_DefaultTexture;
        m_iconGoods.transform.localScale = new Vector3(m_DefaultTexture.width, m_DefaultTexture.height, 1);
    }

    /// <summary>
    /// Cloth that is not an old-effect cloth takes its level from the effect id's info and its
    /// sprite from the colour value. The badge shows if the effect is found or the colour is above
    /// 0. Expandable effect seals take their level and part sprite from the seal info for the item
    /// type.
    /// </summary>
    void RefreshClothEffect(MallGood mallGood)
    {
        ushort level = 0;
        string colorSpriteName = string.Empty;

        bool bShowEffect = false;

        if (mallGood != null)
        {
            if (mallGood.m_ItemInfo.IsCloth() && !mallGood.m_ItemInfo.m_bIsOldEffectCloth)
            {
                ClothEffectInfo clothEffectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(mallGood.m_ItemInfo.m_nClothEffect);
                if (clothEffectInfo != null)
                {
                    level = clothEffectInfo.m_Level;
                    bShowEffect = true;
                }

                if (mallGood.m_ItemInfo.m_ClothColor > 0)
                {
                    bShowEffect = true;
                }
                
                colorSpriteName = ClothEffectData.GetClothColorSpriteName((ClothEffectSevenColorType)mallGood.m_ItemInfo.m_ClothColor);
            }
            else if (mallGood.m_ItemInfo.IsEffectSealExpandable())
            {
                ClothEffectSealInfo info = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectSealInfo(mallGood.m_ItemInfo.m_nType);
                if (info != null)
                {
                    level = info.Level;
                    bShowEffect = true;

                    colorSpriteName = ClothEffectData.GetSealPartSpriteName(info.ClothType);
                }
            }
        }

        if (m_EffectGo != null)
        {
            m_EffectGo.SetActive(bShowEffect);
        }

        if (bShowEffect)
        {
            if (m_SpriteEffectLevel != null)
            {
                // A level of 0 hides the level sprite. Otherwise the sprite name is "fys_" plus
                // the level, so level 3 gives "fys_3", scaled to its atlas size.
                m_SpriteEffectLevel.gameObject.SetActive(level != 0);
                if (level != 0)
                {
                    string spriteName = "fys_" + level;
                    m_SpriteEffectLevel.spriteName = spriteName;
                    m_SpriteEffectLevel.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectLevel.atlas, spriteName);
                }
            }
            if (m_SpriteEffectType != null)
            {
                m_SpriteEffectType.spriteName = colorSpriteName;
                m_SpriteEffectType.transform.localScale = GlobalFunc.SpriteScale(m_SpriteEffectType.atlas, colorSpriteName);
            }
        }
    }
}
