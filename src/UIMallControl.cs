/*
 * Drives the mall window. It lists goods by category, currency and price order, lets the player
 * try items on a preview character, and collects purchases in a shopping cart. OnShowWnd reads the
 * caller's flags and sets up the main player. It then starts ChangeRoleModel, which shows a
 * preview character and loads the goods list. OnHideWnd and ProcExitMall undo the try-on through
 * ProcBefroeHideWind and return to the UI the player came from. Server replies arrive through
 * handlers registered in Start, while the filter, sort and cart buttons feed shared state such as
 * mCurGoodsType, mCurGoodsCoinType and MallCartData. Try-on work runs as coroutines, stepped by
 * hand or on MainCoroutine, and m_bProcDressing and m_bHasRevert keep dressing and reverting from
 * running twice.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Network.Guide;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Share;
using LoveDance.Client.Data.Setting;

/**
 * @brief Mall UI control script.
 */
public class UIMallControl : UIWnd
{
    /*-定义Class类型---------------------------------------------------------*/
    private class MallUICategoryInfoFactory
    {
        /// <summary>
        /// Maps each filter category to the object that supplies its label and goods types. It is
        /// filled once in the constructor, so a category left out here makes GetMallUICategoryInfo
        /// return null.
        /// </summary>
        private Dictionary<MallUICategory, IMallUICategoryInfo> m_DicMallUICategoryInfo = new Dictionary<MallUICategory, IMallUICategoryInfo>();

        public MallUICategoryInfoFactory()
        {
            // Dictionary.Add throws on a repeated key, so each MallUICategory may appear only once
            // in this list.
            m_DicMallUICategoryInfo.Add(MallUICategory.All, new MallUICategoryInfoAll());
            m_DicMallUICategoryInfo.Add(MallUICategory.New, new MallUICategoryInfoNew());
            m_DicMallUICategoryInfo.Add(MallUICategory.Hot, new MallUICategoryInfoHot());
            m_DicMallUICategoryInfo.Add(MallUICategory.Rebate, new MallUICategoryInfoRebate());
            m_DicMallUICategoryInfo.Add(MallUICategory.Gold, new MallUICategoryInfoGold());
            m_DicMallUICategoryInfo.Add(MallUICategory.Cloth, new MallUICategoryInfoCloth());
            m_DicMallUICategoryInfo.Add(MallUICategory.Hair, new MallUICategoryInfoHair());
            m_DicMallUICategoryInfo.Add(MallUICategory.Coat, new MallUICategoryInfoCoat());
            m_DicMallUICategoryInfo.Add(MallUICategory.Pant, new MallUICategoryInfoPant());
            m_DicMallUICategoryInfo.Add(MallUICategory.Shoes, new MallUICategoryInfoShoes());
            m_DicMallUICategoryInfo.Add(MallUICategory.Decs, new MallUICategoryInfoDecs());
            m_DicMallUICategoryInfo.Add(MallUICategory.Badge, new MallUICategoryInfoBadge());
            m_DicMallUICategoryInfo.Add(MallUICategory.Other, new MallUICategoryInfoOther());
            m_DicMallUICategoryInfo.Add(MallUICategory.Wing, new MallUICategoryInfoWing());
            m_DicMallUICategoryInfo.Add(MallUICategory.WeddingRing, new MallUICategoryInfoWeddingRing());
            m_DicMallUICategoryInfo.Add(MallUICategory.Prop, new MallUICategoryInfoProp());
            m_DicMallUICategoryInfo.Add(MallUICategory.Precious, new MallUICategoryInfoPrecious());
        }

        public IMallUICategoryInfo GetMallUICategoryInfo(MallUICategory category)
        {
            // Returns null instead of throwing for an unregistered category;
            // _RefreshMallGoodsByUICategory logs an error in that case.
            if (m_DicMallUICategoryInfo.ContainsKey(category))
            {
                return m_DicMallUICategoryInfo[category];
            }

            return null;
        }
    }

    /// <summary>
    /// Pairs a filter category's display label with the goods types the grid filters on. The label
    /// is read from SystemTips on every access, not cached.
    /// </summary>
    private interface IMallUICategoryInfo
    {
        string CategoryName { get; }

        GoodsType[] GoodsTypes { get; }
    }

    /// <summary>
    /// Uses the shared type set of GoodsCategory.All. This is the category that OnGetGoodsResult
    /// and OnClick_ChangeRoles both load.
    /// </summary>
    private class MallUICategoryInfoAll : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_All"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return GoodsCategory.All.GoodsTypes; }
        }
    }

    private class MallUICategoryInfoNew : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_New"); }
        }

        public GoodsType[] GoodsTypes
        {
            // Each access builds a new array. _RefreshMallGoods compares contents through
            // EqualGoodsType rather than references, so a repeated click on the same category does
            // not reload the grid.
            get { return new GoodsType[] { GoodsType.NEW }; }
        }
    }

    private class MallUICategoryInfoHot : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Hot"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[1]; }
        }
    }

    private class MallUICategoryInfoRebate : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Rebate"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.REBATE }; }
        }
    }

    /// <summary>
    /// The label comes from the coupon tip key, while the goods come from the RECOMMEND type;
    /// OnActivateCoupon selects this category.
    /// </summary>
    private class MallUICategoryInfoGold : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Coupon"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.RECOMMEND }; }
        }
    }

    private class MallUICategoryInfoCloth : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Cloths"); }
        }

        public GoodsType[] GoodsTypes
        {
            // OnActivateClothes selects this category, whose filter is the shared
            // GoodsCategory.Cloths set rather than a single type.
            get { return GoodsCategory.Cloths.GoodsTypes; }
        }
    }

    private class MallUICategoryInfoHair : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Hair"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.HAIRSTYLE }; }
        }
    }

    private class MallUICategoryInfoCoat : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Coat"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.JACKET }; }
        }
    }

    private class MallUICategoryInfoPant : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Trouser"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.TROUSERS }; }
        }
    }

    private class MallUICategoryInfoShoes : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Shoes"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.SHOES }; }
        }
    }

    private class MallUICategoryInfoDecs : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Decs"); }
        }

        public GoodsType[] GoodsTypes
        {
            // OnActivateJewel selects this category.
            get { return GoodsCategory.Decs.GoodsTypes; }
        }
    }

    private class MallUICategoryInfoBadge : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Badge"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.BADGE }; }
        }
    }

    private class MallUICategoryInfoOther : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Other"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.OTHER }; }
        }
    }

    private class MallUICategoryInfoWing : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Wing"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.HANDWING }; }
        }
    }

    private class MallUICategoryInfoWeddingRing : IMallUICategoryInfo
    {
        public string CategoryName
        {
            // OnActivateBadgeRing selects this category.
            get { return SystemTips.GetTipsContent("Goods_BadgeRing"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return new GoodsType[] { GoodsType.WEDDINGRING}; }
        }
    }

    private class MallUICategoryInfoProp : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Props"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return GoodsCategory.Props.GoodsTypes; }
        }
    }

    private class MallUICategoryInfoPrecious : IMallUICategoryInfo
    {
        public string CategoryName
        {
            get { return SystemTips.GetTipsContent("Goods_Precious"); }
        }

        public GoodsType[] GoodsTypes
        {
            get { return GoodsCategory.Precious.GoodsTypes; }
        }
    }

    /*-Unit类型放在第一个-Unit-------------------------------------------------------*/
    ///////////////////////////////////////////////////////////////////////////////
    [SerializeField]
    UILabel m_lblMValue;
    [SerializeField]
    UILabel m_lblGValue;
    [SerializeField]
    UILabel m_lblMbindValue;
    /// <summary>
    /// Badge preview slots. ChangeRoleModel and the dress helpers index this array with
    /// Fitting.GetIdleBadgePos, while undressing a badge, ring or vehicle clears slot 0, so the
    /// array needs at least one entry.
    /// </summary>
    [SerializeField]
    MallBadgeGrid[] m_arrMallBadgeGrid;

    [SerializeField]
    UILabel m_RechargeBtnWord;

    [SerializeField]
    GameObject m_ChargeEffect;
    /// <summary>
    /// Update shows this while the fitting still has items to buy, rechecking every half second.
    /// </summary>
    [SerializeField]
    GameObject m_SaveEffect;
    [SerializeField]
    UILabel m_lblGoodsCount;
    /// <summary>
    /// Update sets the bubble, the cart effect and the count label every frame from
    /// MallCartData.Count.
    /// </summary>
    [SerializeField]
    GameObject m_BubbleEffect;
    [SerializeField]
    GameObject m_CartEffect;
    /// <summary>
    /// Start multiplies its local scale once by the UI root scale.
    /// </summary>
    [SerializeField]
    ParticleSystem m_CartEffectPs;
    /// <summary>
    /// State machine for the filter submenu. OnClick_UseFilter sends it OnClick, and _HideSubMenu
    /// sends it in while m_goMenuUI is active.
    /// </summary>
    [SerializeField]
    PlayMakerFSM m_FSMSubMenu;
    [SerializeField]
    UILabel m_lblGoodsType;
    [SerializeField]
    UILabel m_LblDefaultSort;
    [SerializeField]
    UILabel m_LblPriceSort;
    [SerializeField]
    UISprite m_arrowSortPrice;
    [SerializeField]
    UISprite m_iconGender;
    [SerializeField]
    GameObject m_goMenuUI;
    /// <summary>
    /// Filter checkboxes. ClearFilterState checks the All box and the coin All box on every hide
    /// and every goods load.
    /// </summary>
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeAll;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeBadge;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeClothes;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeCoat;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeCoupon;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeHair;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeHot;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeJewel;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeNew;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeOther;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeProp;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeRebate;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeShoes;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeTrouser;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeWing;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypePrecious;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeCoinAll;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeCoinMB;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeCoinGlod;
    [SerializeField]
    UICheckboxExtern m_chkGoodsTypeBadgeRing;

    // For Fitting Cameras
    [SerializeField]
    Camera m_MainCamera;
    [SerializeField]
    PlayerScrutinizeControl m_PlayerControl;
    /// <summary>
    /// Corners for the role camera. _SetShowPlayer passes their world positions, together with
    /// m_MainCamera, to CreateUIRoleCamera to frame the preview character.
    /// </summary>
    [SerializeField]
    Transform m_PlayerTL;
    [SerializeField]
    Transform m_PlayerBR;
    [SerializeField]
    PetScrutinizeControl m_PetControl;
    [SerializeField]
    Transform m_PetTL;
    [SerializeField]
    Transform m_PetBR;

    [SerializeField]
    UIMall_SearchGoods m_UISearchGoods;
    [SerializeField]
    MallGoodsGrid m_MallGoodsGrid;

    [SerializeField]
    private Transform m_NewGuideBuyDock;
    [SerializeField]
    private Transform m_NewGuideBuyTL;
    [SerializeField]
    private Transform m_NewGuideBuyBR;
    /// <summary>
    /// Dock and corners for the cart guide arrow. When NewGuideData.m_GuideBlocking is set, the
    /// corners are projected through m_MainCamera into a screen box.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideCartDock;
    [SerializeField]
    private Transform m_NewGuideCartTL;
    [SerializeField]
    private Transform m_NewGuideCartBR;
    /// <summary>
    /// Dock and corners for the close-button guide arrow drawn by the parameterless
    /// ShowNewGuideArrow.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideCloseDock;
    [SerializeField]
    private Transform m_NewGuideCloseTL;
    [SerializeField]
    private Transform m_NewGuideCloseBR;

    [SerializeField]
    Glob_HelpCtrl m_HelpUI;

    [SerializeField]
    MallUI_SharePhotoCtrl m_SharePhotoCtrl;
    /// <summary>
    /// Anchor passed to every PhotoCaptureControl attach call in InitPhotoCaptureControl.
    /// </summary>
    [SerializeField]
    Transform m_ShareDock;

    /// <summary>
    /// OnShowWnd sets this on every show from the Handbook function switch.
    /// </summary>
    [SerializeField]
    private GameObject m_BtnHandbook;
    /*-非UNITY序列化变量-------------------------------------------------------*/
    CItemInfo m_clickedGoods;
    /// <summary>
    /// Seconds accumulated since the save effect was last rechecked; Update resets it to zero once
    /// it reaches 0.5.
    /// </summary>
    private float m_fIntervalSaveEffect = 0.0f;
    /// <summary>
    /// The UI the mall was opened from, read in OnShowWnd from UIMallExData or from a boxed UIFlag.
    /// ProcExitMall and EnterItemBag choose their routes from it.
    /// </summary>
    UIFlag m_FromWhere = UIFlag.None;
    /// <summary>
    /// Second return target taken from UIMallExData. ProcExitMall uses it in several branches and
    /// resets it to None on every exit.
    /// </summary>
    UIFlag m_InitFlag = UIFlag.None;

    // —————————————————————————— 
    // Flag - State
    // ——————————————————————————
    private bool m_bProcDressing = false;
    /// <summary>
    /// Holds the try-on state shared by all dress, undress and revert code, and is exposed through
    /// Fitting.
    /// </summary>
    private MallFitting m_MallFitting = new MallFitting();
    /// <summary>
    /// ProcBefroeHideWind sets this before its first yield, and OnShowWnd clears it. OnHideWnd
    /// therefore skips a second revert after ProcExitMall or EnterItemBag has already started one.
    /// </summary>
    private bool m_bHasRevert = false;

    // —————————————————————————— 
    // For Fitting Cameras
    // ——————————————————————————
    private PlayerBase m_playerMain = null;
    /// <summary>
    /// Opposite-sex preview character. ChangeRoleModel creates it on the first switch, and
    /// ProcBefroeHideWind nulls and destroys it.
    /// </summary>
    private PlayerBase m_playerOtherSex = null;
    /// <summary>
    /// Main player's sex, set in _InitMallControl. It is compared with
    /// MallGenderFilter.GenderFilter to tell which character is on display.
    /// </summary>
    private Sex_Type m_sexyTypeSelf;
    /// <summary>
    /// Move type saved in OnShowWnd and restored in OnHideWnd, because the mall replaces it with
    /// the system default.
    /// </summary>
    private PlayerMoveType m_LastPlayerMoveType = PlayerMoveType.SelfControl;

    // —————————————————————————— 
    // Filter-Data
    // ——————————————————————————
    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();
    /// <summary>
    /// Last type and coin filter actually sent to the grid. _RefreshMallGoods skips the reload when
    /// a request matches them, and ClearFilterState nulls them to force the next reload.
    /// </summary>
    private GoodsType[] mLastGoodsType = null;
    /// <summary>
    /// Current type filter, reused by price sorting, the menu background click and
    /// ProcRefreshMallGoods.
    /// </summary>
    private GoodsType[] mCurGoodsType = null;
    private GoodsCoinCategory mLastGoodsCoinType = GoodsCoinCategory.None;
    /// <summary>
    /// Coin filter set directly by the coin checkboxes; it reaches the grid only on the next
    /// _RefreshMallGoods call.
    /// </summary>
    private GoodsCoinCategory mCurGoodsCoinType = GoodsCoinCategory.ALL;

  
    /// <summary>
    /// Stops ShowNewGuideArrow_Cart from attaching its arrow every frame. OnBuyResult clears it
    /// after a successful buy.
    /// </summary>
    private bool m_bShowCartGuide = false;
    /// <summary>
    /// True when the mall opened during the mall guide step with the quest state not above
    /// GUIDE_HEADICON. It skips the exit confirmations and gates the guide arrows.
    /// </summary>
    private bool m_bInGuide = false;

    /// <summary>
    /// Set by ShowNewGuideArrow_Close; the parameterless ShowNewGuideArrow draws the close-button
    /// arrow only once this is true.
    /// </summary>
    private bool m_bGuideCloseMall = false;
    /// <summary>
    /// Separator between item ids in the share payload. OnStartPhotoCapture joins the ids with it,
    /// and OnShareHandler splits on it.
    /// </summary>
    private char m_SplitFlag = '|';

    /// <summary>
    /// True after EnterItemBag left for the item bag from the cloth-effect UI. ProcExitMall reads
    /// it to choose the return target and resets it afterwards.
    /// </summary>
    private bool m_ClickItemBag = false;
    /// <summary>
    /// Extra data of the current opening, kept so that OnClickLibrary can pass it to the handbook.
    /// It is cleared on both show and hide.
    /// </summary>
    private UIMallExData mExData = null;

    /*-MonoBehaviour基本函数-----------------------------------(注意函数执行顺序)*/
    // ----------------------------------------------------------
    public MallFitting Fitting
    {
        get
        {
            return m_MallFitting;
        }
    }

    public bool InGuide
    {
        get
        {
            return m_bInGuide;
        }
    }
    // ----------------------------------------------------------
    public CItemInfo ClickedGoods
    {
        get
        {
            return m_clickedGoods;
        }
    }

    // ----------------------------------------------------------
    private PlayerBase CurrentPlayer
    {
        get
        {
            // Picks the character that matches the gender filter: the main player when the filter
            // equals the player's own sex, otherwise the opposite-sex preview. The preview is null
            // until ChangeRoleModel creates it.
            if (MallGenderFilter.GenderFilter == m_sexyTypeSelf)
            {
                return m_playerMain;
            }
            else
            {
                return m_playerOtherSex;
            }
        }
    }

    // ----------------------------------------------------------
    void Start()
    {
        // Handlers are registered once here rather than on every show; NetObserver routes the
        // server replies to them.
        RegisterMsg();

        // Cart Effect
        {
            // Vector3.Scale multiplies component by component. For example, a local scale of
            // (1,1,1) under a root scale of (0.5,0.5,0.5) becomes (0.5,0.5,0.5).
            Vector3 localScale = m_CartEffectPs.transform.localScale;
            localScale = Vector3.Scale(localScale, CommonFunc.GetRootScale(m_CartEffectPs.gameObject));
            m_CartEffectPs.transform.localScale = localScale;
        }

        // Skipped when MallGoodsData already holds the goods. Otherwise the reply runs
        // OnGetGoodsResult, which loads the All category.
        RequestMallGoods();
    }

    // ----------------------------------------------------------
    void Update()
    {
        // Cart show
       if (MallCartData.Count> 0)
        {
            // While the cart holds goods, the bubble, the effect and the count are shown, and the
            // cart guide arrow is offered. ShowNewGuideArrow_Cart itself prevents repeated
            // attachments.
            m_BubbleEffect.SetActive(true);
            m_CartEffect.SetActive(true);
            m_lblGoodsCount.text = MallCartData.Count.ToString();
            ShowNewGuideArrow_Cart();
        }
        else
        {
            m_BubbleEffect.SetActive(false);
            m_CartEffect.SetActive(false);
            m_lblGoodsCount.text = string.Empty;
        }

        // Save image show
        if (Fitting.IsValid())
        {
            // Rechecks the unbought try-on list at most every 0.5 seconds instead of every frame,
            // which at 60 frames per second is about every 30 frames. The timer keeps its value
            // while the fitting is invalid.
            m_fIntervalSaveEffect += Time.deltaTime;
            if (m_fIntervalSaveEffect >= 0.5f)
            {
                m_fIntervalSaveEffect = 0.0f;

                bool bVisibility = false;
                List<uint> ListFitItemType = Fitting.GetNeedBuyList();
                if (ListFitItemType.Count > 0)
                {
                    bVisibility = true;
                }

                m_SaveEffect.SetActive(bVisibility);
            }
        }
        else
        {
            m_SaveEffect.SetActive(false);
        }
    }

    // ———————————————————————————— 
    // 注册消息
    // ————————————————————————————
    private void RegisterMsg()
    {
        // The point, money and bound-point refreshes keep the three currency labels in step with
        // purchases made elsewhere.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);

        // Reply to RequestMallGoods; it triggers the first goods load.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, OnBuyResult);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstReChargeGift, OnGetFirstReChargeGift);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_EnterMallRes, OnEnterMallRemaind);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_CAN_SHARE, OnCanSocialShareFirst);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_DESIRERESULT, OnDesireResult);

        // Goods hot update delivered in parts and handled by OnMallGoodsChanged.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_ALL_GOODS, OnMallGoodsChanged);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveGuideExperienceCard, OnReceiveGuideExperienceCard);
    }

    // ———————————————————————————— 
    // 每次显示打开执行该函数
    // ————————————————————————————
    public override void OnShowWnd(WndData wndData)
    {
        // Enters guide mode. From then on, Return skips its confirmations and the guide arrows can
        // be shown.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall && NewGuideData.m_GuideQuestState <= (int)GuideQuestState.GUIDE_HEADICON)
        {
            m_bInGuide = true;
        }

		// Defaults used when no extra data arrives: the All category and the All coin filter.
		MallUICategory initCategory = MallUICategory.All;
        mCurGoodsCoinType = GoodsCoinCategory.ALL;
        mExData = null;

        if (wndData.ExData != null)
        {
            // ExData may be a UIMallExData carrying the origin, a second target and a category, or
            // a boxed UIFlag alone. The cast in the else branch throws if ExData holds anything
            // that does not unbox to UIFlag.
            mExData = wndData.ExData as UIMallExData;
            if (mExData != null)
            {
                m_FromWhere = mExData.m_FromUIFlag;
                m_InitFlag = mExData.m_InitUIFlag;
                initCategory = mExData.m_Category;

                if (m_FromWhere == UIFlag.UI_ClothEffect)
                {
                    // Opening from the cloth-effect UI starts with no item bag round trip
                    // recorded.
                    m_ClickItemBag = false;
                }
            }
            else
            {
                m_FromWhere = (UIFlag)wndData.ExData;
            }

            // entered
            if (m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom)
            {
                // When entered from a room or live room that still has its RoomScene, the server
                // is told the player is changing equipment. ProcExitMall sends the matching
                // OutEquip when leaving a room that was not quit.
                if (null != CSceneBehaviour.Current)
                {
                    RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
                    if (null != roomScene)
                    {
                        RoomData.HasInEquip = true;

                        GameMsg_C2S_InEquip msgInEquip = new GameMsg_C2S_InEquip();
                        msgInEquip.m_nRoomType = (byte)RoomData.RoomType;
                        NetworkMgr.SendMsg(msgInEquip);
                    }
                }
            }

            // In the amusement room, asks its control to stop the pose, when that control exists.
            if (m_FromWhere == UIFlag.UI_AmusementRoom)
            {
                if(AmusementUI_Control.amusementcontrol != null)
                {
                    AmusementUI_Control.amusementcontrol.RequestStopPose();
                }
            }
        }

        // The main player's move type is saved and replaced by the system default while the mall
        // is open; OnHideWnd puts it back.
        m_playerMain = CommonLogicData.MainPlayer;
        m_LastPlayerMoveType = m_playerMain.PlayerMoveType;
        m_playerMain.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
        m_playerMain.ChangeClothToTransform(false);

        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));
        // Must follow the player setup above, because it reads the player's currency and sex and
        // starts the role switch coroutine.
        _InitMallControl(initCategory);

        // Only the first entry asks the server for the enter-mall result, and OnEnterMallRemaind
        // may then show a tip. The flag is cleared whether or not the request was sent.
        if (MainLogic.FirstEnterMall)
        {
            GameMsg_C2S_EnterMall msg = new GameMsg_C2S_EnterMall();
            NetworkMgr.SendMsg(msg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_EnterMallRes);
        }
        MainLogic.FirstEnterMall = false;

		// Cleared on each show so that the next hide or exit reverts the try-on again.
		m_bHasRevert = false;
        // Started by name so that OnHideWnd can stop it by name. When it finishes, it requests the
        // guide experience card.
        StartCoroutine("InitSharePhoto");
        InitPhotoCaptureControl();

        // Listeners added here are removed in OnHideWnd, giving one registration per shown period.
        AddEventListerer();

        // Sent on every show, unlike the first-entry EnterMall request above.
        GameMsg_C2S_MALLAction_EnterMall msgEnterMall = new GameMsg_C2S_MALLAction_EnterMall();
        NetworkMgr.SendMsg(msgEnterMall);

		// Notifies quest logic with a fixed function id, in a mode that lets the broadcast go out
		// with no listener.
		Messenger<uint>.Broadcast("QuestFunction", 22, MessengerMode.DONT_REQUIRE_LISTENER);

		base.OnShowWnd(wndData);
	}

    // ——————————————————————————————————
    // 请求商城物品
    // ——————————————————————————————————
    void RequestMallGoods()
    {
        // Sends nGoodType as 0. The reply is awaited through MsgWaitControl and handled by
        // OnGetGoodsResult.
        if (!MallGoodsData.IsGoodsLoaded)
        {
            GameMsg_C2S_MallGoodsInfo msg = new GameMsg_C2S_MallGoodsInfo();
            msg.nGoodType = 0;
            NetworkMgr.SendMsg(msg);

            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT);
        }
    }

    private void AddEventListerer()
    {
        Messenger<ShareUIFlag, string>.AddListener("ShareSuc", OnShareHandler);
        Messenger.AddListener("NewGuide_ShowGuideArrow_MallClose", ShowNewGuideArrow_Close);
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
    }

    private void RemoveEventListener()
    {
        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", OnShareHandler);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_MallClose", ShowNewGuideArrow_Close);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
    }

    private void OnShareHandler(ShareUIFlag uiFlag, string exData)
    {
        CMallShareActivityInfo mallShareInfo = AllActivityData.m_MallShareActivitiInfo;
        // Acts only on mall shares whose reward has not been claimed yet; other share flags are
        // ignored.
        if (uiFlag == ShareUIFlag.Mall)
        {
            bool isAlreadyGet = mallShareInfo.m_IsAlreadyGet;
            if (!isAlreadyGet)
            {
                ActivityMallShareData socialData = new ActivityMallShareData();
                // Rebuilds the fitted cloth ids from the payload written by OnStartPhotoCapture.
                // TryParse leaves 0 on failure and zeros are dropped, so "1001|abc|0|2002" yields
                // 1001 and 2002.
                string[] fittingCloths = exData.Split(m_SplitFlag);
                if (fittingCloths.Length > 0)
                {
                    uint tempCloth = 0;
                    for (int i = 0; i < fittingCloths.Length; i++)
                    {
                        tempCloth = 0;
                        uint.TryParse(fittingCloths[i], out tempCloth);

                        if (tempCloth != 0)
                        {
                            socialData.m_ListFittingCloth.Add(tempCloth);
                        }
                    }
                }

                GameMsg_C2S_ActivitySocialShare msg = new GameMsg_C2S_ActivitySocialShare();
                // The enum is cast to int and then to byte for the message field.
                msg.m_nUIFlag = (byte)(int)ShareUIFlag.Mall;
                msg.m_SocialData = socialData;
                NetworkMgr.SendMsg(msg);
            }
        }
    }

    private void InitPhotoCaptureControl()
    {
        CMallShareActivityInfo mallShareInfo = AllActivityData.m_MallShareActivitiInfo;
        // Detaches first, so repeated calls such as the one from OnCanSocialShareFirst replace the
        // capture instead of stacking another.
        PhotoCaptureControl.DettachPhotoCapture();
        // The share camera is used only when the mall share activity is open, sharing is on for
        // the mall and the activity's share info exists. If that info is null, nothing is attached
        // after the detach. In every other case a plain capture with ShareUIFlag.None is attached.
        if (mallShareInfo != null && mallShareInfo.m_IsOpenShare)
        {
            bool isOpenShare = ShareData.GetShareState(ShareUIFlag.Mall);
            if (isOpenShare)
            {
                CMallShareActivity mallShareData = mallShareInfo.m_MallShareInfo;
                if (mallShareData != null)
                {
                    // Passes the share photo camera and its corner docks, plus callbacks that fill
                    // the share payload when capture starts and hide the share panel when it
                    // finishes.
                    PhotoCaptureControl.AttachPhotoCaptureCamera(m_ShareDock, m_SharePhotoCtrl.GetSharePhotoCamera(),
                        m_SharePhotoCtrl.GetRoleCamTopLeftDock(), m_SharePhotoCtrl.GetRoleCamBottomRightDock(),
                        new PhotoCaptureControl.StartPhotoCallback(OnStartPhotoCapture),
                        new PhotoCaptureControl.FinishPhotoCallback(OnEndPhotoCapture), ShareUIFlag.Mall,
                        mallShareData.m_strActionName);
                }
            }
            else
            {
                PhotoCaptureControl.AttachPhotoCapture(m_ShareDock, true, null, null, ShareUIFlag.None);
            }
        }
        else
        {
            PhotoCaptureControl.AttachPhotoCapture(m_ShareDock, true, null, null, ShareUIFlag.None);
        }
    }

    private IEnumerator InitSharePhoto()
    {
        // Advances the share photo setup one MoveNext per frame. Values yielded by the inner
        // routine are not followed as nested coroutines, so each of its steps costs exactly one
        // frame.
        IEnumerator itor = m_SharePhotoCtrl.InitSharePhoto();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The window is marked ready to show only after the share photo is prepared, and the guide
        // experience card is requested after that.
        m_bReadyShow = true;

        RequestExperienceCard();
    }

    // ———————————————————————————— 
    // 关闭界面执行该函数
    // ————————————————————————————
    public override void OnHideWnd()
    {
        // Stops any pending role switch first, so it cannot create or show a character after the
        // window hides.
        StopCoroutine("ChangeRoleModel");

        RoomData.HasInEquip = false;

        // Resets the filter checkboxes and the cached filters so the next opening reloads the
        // grid.
        ClearFilterState();

        // Reverts the try-on only if ProcExitMall or EnterItemBag has not already done so. The
        // revert runs on MainCoroutine rather than on this component.
        if (!m_bHasRevert)
        {
            if (m_playerMain != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(ProcBefroeHideWind());
            }
        }

        if (m_playerMain != null)
        {
            // Restores the move type saved in OnShowWnd and removes the preview cameras of both
            // characters.
            m_playerMain.PlayerMoveType = m_LastPlayerMoveType;
            m_playerMain.DestroyUIRoleCamera();
        }

        if (m_playerOtherSex != null)
        {
            m_playerOtherSex.DestroyUIRoleCamera();
        }

        // Stops the share setup and releases its background texture before detaching the photo
        // capture.
        StopCoroutine("InitSharePhoto");
        m_SharePhotoCtrl.ReleaseBGTexture();
        PhotoCaptureControl.DettachPhotoCapture();

        RemoveEventListener();
        HideNewGuideArrow();

        mExData = null;

        base.OnHideWnd();
    }

    // ——————————————————————————
    // 加载商城
    // ——————————————————————————
    private void _SetShowPlayer(PlayerBase playerShow)
    {
        if (null != playerShow)
        {
            // Frames the character between the two screen docks, points the scrutinize control at
            // it and starts a fitting session on it. ChangeRoleModel calls this on each gender
            // switch.
            playerShow.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
            m_PlayerControl.TargetPlayer = playerShow;

            Fitting.BeginFitting(playerShow);
        }
        else
        {
            Debug.LogError("_SetShowPlayer() error: player is null.");
        }
    }

    // ——————————————————————————————————
    // 初始化商城
    // ——————————————————————————————————
    private void _InitMallControl(MallUICategory category)
    {
        // Opening the mall drops the clicked goods and empties the cart, so nothing carries over
        // from an earlier visit.
        ClearData();
        MallCartData.Clear();

        _InitData_Badge();

        SetRechargeBtn();

        SetCoinMValue(m_playerMain.RoleAttr.Pt.ToString());
        SetCoinGValue(m_playerMain.RoleAttr.Money.ToString());
        SetCoinMbindValue(m_playerMain.RoleAttr.PtBind.ToString());

        // The player's own sex decides which character ChangeRoleModel treats as the main one. The
        // role switch then loads the goods of the given category.
        m_sexyTypeSelf = m_playerMain.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        
        ChangeRoleByGender(m_sexyTypeSelf, category);
    }

    // ——————————————————————————————————
    // 初始化流程
    // ——————————————————————————————————
    public void ClearData()
    {
        m_clickedGoods = null;
    }

    private void ClearFilterState()
    {
        // Nulling mLastGoodsType makes EqualGoodsType fail next time, so the grid reloads even
        // when the filter is identical.
        m_chkGoodsTypeAll.CheckedGradually = true;
        m_chkGoodsTypeCoinAll.CheckedGradually = true;

        mLastGoodsType = null;
        mLastGoodsCoinType = GoodsCoinCategory.None;

        mCurGoodsType = null;
        mLastGoodsCoinType = GoodsCoinCategory.None;
    }

    // ——————————————————————————————————
    // 初始化物品徽章
    // ——————————————————————————————————
    private void _InitData_Badge()
    {
        // Resets every badge slot to empty.
        for (ushort i = 0; i < m_arrMallBadgeGrid.Length; ++i)
        {
            m_arrMallBadgeGrid[i].InitBadgeGrid();
        }
    }

    // ——————————————————————————						
	// 在商城点购买、换装、试装、洗装促使蒙板价格需要改变
	// ——————————————————————————
	private void OnRefreshPt(GameMsgBase msg)
	{
		// An explicit cast passes null through, so this check only guards against a null message;
		// a message of another type throws at the cast instead.
		GameMsg_S2C_RefreshPt GetMsg = (GameMsg_S2C_RefreshPt)msg;
		if( GetMsg != null )
		{
			SetCoinMValue( GetMsg.nPt.ToString() );
		}
	}

	// ——————————————————————————						
	// 在商城点购买、换装、试装、洗装促使蒙板价格需要改变
	// ——————————————————————————
	private void OnRefreshMoney(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshMoney GetMsg = (GameMsg_S2C_RefreshMoney)msg;
		if( GetMsg != null )
		{
			SetCoinGValue( GetMsg.nMoney.ToString() );
		}
	}

	// ——————————————————————————						
	// 商城中购买礼券时价格刷新
	// ——————————————————————————
	private void OnRefreshPtBind(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshPtBind GetMsg = (GameMsg_S2C_RefreshPtBind)msg;
		if( GetMsg != null )
		{
			SetCoinMbindValue( GetMsg.nPtBind.ToString() );
		}
	}

    private void OnEnterMallRemaind(GameMsgBase msg)
    {
        GameMsg_S2C_EnterMallRes getMsg = (GameMsg_S2C_EnterMallRes)msg;
        // Shows the Goods_MoneyWillBeClear tip when the server sets m_bNotify, unless the
        // HideForIos function switch is on.
        if (getMsg.m_bNotify == true)
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos) == false)
            {
                string moneyWillBeClear = SystemTips.GetTipsContent("Goods_MoneyWillBeClear");
				if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
				{
					TipsBoxMgr.ShowOKTipsBox(moneyWillBeClear, null);
				}
            }
        }
    }

    // ——————————————————————————										
    // 刷新金币数量的显示
    // ——————————————————————————
    private void SetCoinMValue(string coin)
    {
        m_lblMValue.text = coin;
    }

    // ——————————————————————————
    // 刷新金币数量的显示
    // ——————————————————————————
    private void SetCoinGValue(string coin)
    {
        m_lblGValue.text = coin;
    }

    // ——————————————————————————
    // 刷新金币数量的显示
    // ——————————————————————————
    private void SetCoinMbindValue(string coin)
    {
        m_lblMbindValue.text = coin;
    }

    /////////////////////////////////////////////////////////////
    // ——————————————————————————
    // 处理
	// ——————————————————————————
    private void _LoadMallGoods( MallUICategory category )
    {
        // Does nothing until the goods list has loaded. A category passed before then is dropped,
        // and OnGetGoodsResult later loads All instead. Filters are cleared first so that the load
        // always reaches the grid.
        if( MallGoodsData.IsGoodsLoaded )
        {
            LoadingControl.ShowLoading(true);
            ClearFilterState();

            _RefreshMallGoodsByUICategory(category);

            LoadingControl.ShowLoading(false);
        }
    }

    // ——————————————————————————
    // 获得物品，进行处理
    // ——————————————————————————
    private void OnGetGoodsResult(GameMsgBase msg)
    {
        _LoadMallGoods(MallUICategory.All);
    }

    // ———————————————————————————— 
    // 购买物品
    // ————————————————————————————
    private void OnBuyResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBuyResult getMsg = (GameMsg_S2C_MallMallBuyResult)msg;
        // Only result 0 is acted on. Buy-from type 0 needs no list change, while type 1 clears the
        // clicked goods and refreshes the list. In both cases the cart guide arrow may be shown
        // again.
        if (getMsg.nResult == 0)
        {
            if (getMsg.nBuyFromType == 0)
            {
                // 直接购买
            }
            else if (getMsg.nBuyFromType == 1)
            {
                // 购物车购买
                ClearData();
                m_MallGoodsGrid.RefreshList();
            }

            m_bShowCartGuide = false;
        }
    }

    // ——————————————————————————
    // 显示商城购物车界面
    // ——————————————————————————
    private void _ShowUI_MallCart(Dictionary<uint, MallGood> dicMallGoods, CartControl.CartType nCartType)
    {
        // An empty set opens nothing. Otherwise the guide arrow is removed and the cart UI
        // receives the goods, the cart type and this control.
        if (dicMallGoods.Count <= 0)
        {
            return;
        }

        HideNewGuideArrow();

        MallCartParam mallCart = new MallCartParam();
        mallCart.CartGoods = dicMallGoods;   
        mallCart.CartType = nCartType;
        mallCart.UIMallCtl = this;
        UIMgr.ShowUISync(UIFlag.UI_MallCart, mallCart);
    }

    // ——————————————————————————
    // 保存试穿效果
    // ——————————————————————————
    private void OnClick_SaveImage()
    {
        Dictionary<uint, MallGood> dicMallGoods = new Dictionary<uint, MallGood>();
        // Builds a cart from the try-on items still to buy that the mall sells. A wedding ring is
        // skipped unless the player has a couple who are married; having no couple, or an
        // unmarried couple, skips it.
        List<uint> ListFitItemType = Fitting.GetNeedBuyList();
        for (int i = 0, iMax = ListFitItemType.Count; i < iMax; ++i)
        {
            uint itemType = ListFitItemType[i];
            MallGood mallGood = MallGoodsData.GetMallGoods(itemType);
            if(mallGood != null)
            {
                if (mallGood.m_ItemInfo.IsWeddingRing() && (!CoupleData.m_HasCouple || (CoupleData.m_HasCouple && !CoupleData.m_MyCoupleInfo.m_HasMarried)))
                {
                    continue;
                }

                dicMallGoods[itemType] = mallGood;
            }
         }

        // If every item was filtered out, no cart opens.
        if (dicMallGoods.Count == 0)
        {
            return;
        }

        _ShowUI_MallCart(dicMallGoods, CartControl.CartType.SaveCurrent);
    }

    // ——————————————————————————
    // 点击帮助按钮，显示帮助
    // ——————————————————————————
    void OnClickMallHelpBtn()
    {
        // Activates the help panel before filling it with the mall help title and content from
        // MallGoodsData and showing it.
        m_HelpUI.gameObject.SetActive(true);
        m_HelpUI.SetHelp(MallGoodsData.m_strMallHelpTitle, MallGoodsData.m_strMallHelpContent);
        m_HelpUI.Show();
    }

    // ——————————————————————————
    // 退出商城，完成必要的还原操作
    // ——————————————————————————
    private IEnumerator ProcBefroeHideWind()
    {
        // Set before the first yield. StartCoroutine runs the body up to that point immediately,
        // so callers see the flag at once and OnHideWnd does not start a second revert.
        m_bHasRevert = true;

        LoadingControl.ShowLoading(true);

        // Reverts the main player's try-on one MoveNext per frame, then ends its fitting session.
        IEnumerator itor = Fitting.Revert(m_playerMain, false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        Fitting.EndFitting(m_playerMain);

        if (null != m_playerOtherSex)
        {
            Fitting.EndFitting(m_playerOtherSex);

            // The field is nulled before destruction, so no other code picks up the character
            // while DestroyPlayer is still stepping.
            PlayerBase tempMale = m_playerOtherSex;
            m_playerOtherSex = null;

            itor = tempMale.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        LoadingControl.ShowLoading(false);
    }

    // ——————————————————————————
    // 用户操作
    // ——————————————————————————
    private void OnClick_Return()
    {
        // Outside the guide, a non-empty cart or unbought try-on items ask for confirmation, with
        // the cart checked first; Yes continues to ProcExitMall. In the guide, the mall exits
        // directly.
        if (!InGuide)
        {
            // 如果有物品尚未购买
            if (MallCartData.Data.Count > 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart"), ProcExitMall, null);
                return;
            }

            List<uint> CurFitList = Fitting.GetNeedBuyList();
            if (CurFitList.Count > 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindFitting"), ProcExitMall, null);
                return;
            }
        }

        ProcExitMall();
    }

    // ——————————————————————————									
    // 返回的时候弹出，有没有数据正在购买
    // ——————————————————————————
    void ProcExitMall()
    {
		// Starts the revert, then picks the next UI. Without a current scene, only the revert and
		// the flag reset at the end take place.
		MainCoroutine.mainCoroutine.StartCoroutine(ProcBefroeHideWind());

        if (null != CSceneBehaviour.Current)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (null != worldScene)
            {
                // In the world scene, a world or activity origin leaves the building and a lobby
                // origin switches building. A cloth-effect origin depends on the item bag round
                // trip and m_InitFlag. Any other origin shows m_FromWhere when m_InitFlag is None,
                // and otherwise shows m_InitFlag, or leaves the building for a World or Mall init
                // flag after an item bag visit.
                if (m_FromWhere == UIFlag.UI_World || m_FromWhere == UIFlag.UI_Activity)
                {
                    worldScene.LeaveBuilding(UIID);
                }
                else if (m_FromWhere == UIFlag.UI_Lobby)
                {
                    SwitchInfo info = new SwitchInfo(UIID, m_FromWhere);
                    worldScene.SwitchBuilding(info);
                }
                else if (m_FromWhere == UIFlag.UI_ClothEffect)
                {
                    // Without an item bag visit, EnterItemBag never hid the cloth-effect UI, so
                    // only the mall is hidden.
                    if (!m_ClickItemBag)
                    {
                        UIMgr.HideUI(UIID);
                    }
                    else if (m_InitFlag == UIFlag.None)
                    {
                        UIMgr.ShowUISync(m_FromWhere, null, UIID);
                    }
                    else if (m_InitFlag == UIFlag.UI_World || m_InitFlag == UIFlag.UI_Mall)
                    {
                        worldScene.LeaveBuilding(UIID);
                    }
                    else if (m_InitFlag == UIFlag.UI_Lobby)
                    {
                        SwitchInfo info = new SwitchInfo(UIID, m_InitFlag);
                        worldScene.SwitchBuilding(info);
                    }
                    else
                    {
                        UIMgr.ShowUISync(m_InitFlag, null, UIID);
                    }
                }
                else if (m_InitFlag == UIFlag.None)
                {
                    UIMgr.ShowUISync(m_FromWhere, null, UIID);
                }
                else if (m_ClickItemBag)
                {
                    if (m_InitFlag == UIFlag.UI_World || m_InitFlag == UIFlag.UI_Mall)
                    {
                        worldScene.LeaveBuilding(UIID);
                    }
                    else
                    {
                        UIMgr.ShowUISync(m_InitFlag, null, UIID);
                    }
                }
                else
                {
                    UIMgr.ShowUISync(m_InitFlag, null, UIID);
                }
            }
            else
            {
                RoomScene roomscene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
                if (null != roomscene)
                {
                    // A room that was quit while shopping is destroyed, and the player returns to
                    // the world lobby with the room's quit tip.
                    if (RoomData.HasQuit)
                    {
                        BackToWorldData backToWorldData = new BackToWorldData();
                        backToWorldData.m_strTips = RoomData.QuitTips();
                        RoomData.DestroyRoom();
                        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_Lobby, backToWorldData));
                    }
                    else
                    {
                        // Otherwise, a room or live-room origin tells the server the player left
                        // equipment mode, matching the InEquip sent on show.
                        if (m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom)
                        {
                            GameMsg_C2S_OutEquip msg = new GameMsg_C2S_OutEquip();
                            msg.m_nRoomType = (byte)RoomData.RoomType;
                            NetworkMgr.SendMsg(msg);
                        }

                        if (m_FromWhere == UIFlag.UI_ClothEffect)
                        {
                            if (!m_ClickItemBag)
                            {
                                UIMgr.HideUI(UIID);
                            }
                            else if (m_InitFlag != UIFlag.None)
                            {
                                UIMgr.ShowUISync(m_InitFlag, null, UIID);
                            }
                            else
                            {
                                UIMgr.HideUI(UIID);
                            }
                        }
                        else if (m_InitFlag != UIFlag.None)
                        {
                            UIMgr.ShowUISync(m_InitFlag, null, UIID);
                        }
                        else
                        {
                            UIMgr.ShowUISync(m_FromWhere, null, UIID);
                        }
                    }
                }
                else
                {
                    // Outside world and room scenes, the cloth-effect case hides the mall unless
                    // there was an item bag visit with a second target. Other origins show
                    // m_InitFlag, or m_FromWhere when m_InitFlag is None.
                    if (m_FromWhere == UIFlag.UI_ClothEffect)
                    {
                        if (!m_ClickItemBag)
                        {
                            UIMgr.HideUI(UIID);
                        }
                        else if (m_InitFlag == UIFlag.None)
                        {
                            UIMgr.HideUI(UIID);
                        }
                        else
                        {
                            UIMgr.ShowUISync(m_InitFlag, null, UIID);
                        }
                    }
                    else if (m_InitFlag != UIFlag.None)
                    {
                        UIMgr.ShowUISync(m_InitFlag, null, UIID);
                    }
                    else
                    {
                        UIMgr.ShowUISync(m_FromWhere, null, UIID);
                    }
                }
            }
        }

         // Both return flags are reset after routing so that a later opening starts clean.
         m_InitFlag = UIFlag.None;
         m_ClickItemBag = false;
	}

    /////////////////////////////////////////////////////////////
    // 过滤按钮
    // ——————————————————————————
    private void OnClick_UseFilter()
    {
        // Opens or closes the filter submenu through its state machine.
        m_FSMSubMenu.SendEvent("OnClick");
    }

    // ——————————————————————————
    // 购物车界面
    // ——————————————————————————
    private void OnClick_UICart()
    {
        // Opens the cart with everything in MallCartData; nothing opens when the cart is empty.
        _ShowUI_MallCart(MallCartData.Data, CartControl.CartType.Default);
    }

    // ——————————————————————————
    // 打开物品包裹界面
    // ——————————————————————————
    private void OnClick_ItemBag()
    {
        // A non-empty cart asks for confirmation, and Yes runs SwitchUIToItemBag.
        if (MallCartData.Data.Count > 0)
        {
            string tips = SystemTips.GetTipsContent("Goods_ExitMall_RemindCart");
            TipsBoxMgr.ShowYesNoTipsBox(tips, SwitchUIToItemBag, null);
            return;
        }

        SwitchUIToItemBag();
    }

    // ——————————————————————————
    // 跳换到物品包裹界面
    // ——————————————————————————
    private void SwitchUIToItemBag()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(EnterItemBag());
    }

    // ——————————————————————————
    // 进入物品包裹界面
    // ——————————————————————————
    private IEnumerator EnterItemBag()
    {
        LoadingControl.ShowLoading(true);
        // Reverts and ends the fitting before leaving, which also sets m_bHasRevert so that
        // OnHideWnd does not revert again.
        IEnumerator itor = ProcBefroeHideWind();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Only a trip from the cloth-effect UI sets m_ClickItemBag and hides that UI. The item bag
        // gets the mall as its origin and the mall's own origin as its init flag.
        m_ClickItemBag = false;

        // 隐藏界面与摄像头
        if (m_FromWhere == UIFlag.UI_ClothEffect)
        {
            m_ClickItemBag = true;
            UIMgr.HideUI(m_FromWhere);
        }
        UIItemBagExData itemBagExData = new UIItemBagExData();
        itemBagExData.m_FromUIFlag = UIFlag.UI_Mall;
        itemBagExData.m_InitFlag = m_FromWhere;
        
        // 进入ItemBag UI界面
        itor = UIMgr.ShowUIAsync(UIFlag.UI_ItemBag, itemBagExData, UIID);
        // Steps the asynchronous show one frame at a time before removing the loading screen.
        while (itor.MoveNext())
        {
            yield return null;
        }

        LoadingControl.ShowLoading(false);
    }

    // ——————————————————————————
    // 商品搜索
    // ——————————————————————————
    private void OnClick_SearchGoods()
    {
        m_UISearchGoods.gameObject.SetActive(true);
    }

    // ——————————————————————————
    // 商品搜索
    // ——————————————————————————
    public void ProcSearchGoodsName(string strText)
    {
        // Blank or whitespace-only text is ignored, while other text is passed on untrimmed. A
        // null string throws on Trim.
        if (string.IsNullOrEmpty(strText.Trim()))
        {
            return;
        }

        m_MallGoodsGrid.RefreshGoods_ByGoodsName(strText);
    }

    // ——————————————————————————	
    // 充值
    // ——————————————————————————
    private void OnClick_Charge()
    {
        // Resets the goods grid first. With recharge closed, a tip is shown. With the
        // first-recharge offer enabled, a player who has not made a first recharge sees the first
        // recharge UI instead of the recharge request.
        m_MallGoodsGrid.ResetGrid();
        if (SystemManager.SysMgr.m_RechargeOpen && SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
                if (gtMainPlayer != null)
                {
                    if (gtMainPlayer.RoleAttr.HasFirstReCharge)
                    {
                        MainLogic.RequestRecharge();
                    }
                    else
                    {
                        UIMgr.ShowUISync(UIFlag.UI_FirstRecharge, null);
                    }
                }
                else
                {
                    Debug.LogError("UIMallControl OnClick_Charge, NewPlayer can not be null.");
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }

    // ——————————————————————————
    // 设置充值按钮，根据是否免费充值，免费充值不显示任何按钮
    // ——————————————————————————
    private void SetRechargeBtn()
    {
        // Hides the button's parent object when recharge is switched off. Otherwise the label
        // shows the first-recharge text when that offer applies to the player.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            m_RechargeBtnWord.transform.parent.gameObject.SetActive(true);

            PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
            if (SystemManager.SysMgr.m_FirstRechargeOpen && gtMainPlayer != null && !gtMainPlayer.RoleAttr.HasFirstReCharge)
            {
                m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
            }
            else
            {
                m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
            }
        }
        else
        {
            m_RechargeBtnWord.transform.parent.gameObject.SetActive(false);
        }
    }

    // ——————————————————————————
    // 收到领取首冲返回消息
    // ——————————————————————————
    void OnGetFirstReChargeGift(GameMsgBase msg)
    {
        // Once the gift is claimed, the button goes back to the normal recharge label.
        m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
    }

    // ——————————————————————————
    // 还原装扮
    // ——————————————————————————
    private void OnClick_RevertImage()
    {
        // 还原
        MainCoroutine.mainCoroutine.StartCoroutine(ProcWhileRestore());
    }

    // ——————————————————————————
    // 还原装扮
    // ——————————————————————————
    private IEnumerator ProcWhileRestore()
    {
        // Reverts only the character on display, then clears the clicked goods, refreshes the list
        // and empties the badge slots. TryOnHotCommend runs this first so that it starts from the
        // reverted look.
        LoadingControl.ShowLoading(true);

        IEnumerator itor = Fitting.RevertCurrentPlayer(false);
        while( itor.MoveNext() )
        {
            yield return null;
        }

        ClearData();
        m_MallGoodsGrid.RefreshList();
        _InitData_Badge();

        LoadingControl.ShowLoading(false);
    }

    // ——————————————————————————
    // 徽章试穿时发生的事情
    // ——————————————————————————
    private void OnClick_Badge(GameObject badgeObj)
    {
        // Clicking a filled badge slot takes that item off; empty slots and objects without a
        // MallBadgeGrid do nothing.
        MallBadgeGrid unitMallBadgeGrid = badgeObj.GetComponent<MallBadgeGrid>();
        if (null != unitMallBadgeGrid && unitMallBadgeGrid.BadgeItem != null)
        {
            // 脱下
            MainCoroutine.mainCoroutine.StartCoroutine(ProcUndress(unitMallBadgeGrid.BadgeItem));
        }
    }

    // ——————————————————————————
    // 人物试装时切换人物
    // ——————————————————————————
    private void OnClick_ChangeRoles()
    {
        // Switches to the opposite of the current gender filter and reloads the All category.
        if (MallGenderFilter.GenderFilter == Sex_Type.Male)
        {
            ChangeRoleByGender(Sex_Type.Female, MallUICategory.All);
        }
        else
        {
            ChangeRoleByGender(Sex_Type.Male, MallUICategory.All);
        }
    }

    // ——————————————————————————
    // 根据性别切换人物
    // ——————————————————————————
    private void ChangeRoleByGender(Sex_Type sexType, MallUICategory category)
    {
		// Both values are packed into one object because StartCoroutine by name takes a single
		// argument. Stopping by name first keeps only one switch running.
		MallChangeRoleParam param = new MallChangeRoleParam( sexType, category );
		StopCoroutine("ChangeRoleModel");
        StartCoroutine("ChangeRoleModel", param);
    }

    // ——————————————————————————
    // 切换人物模型时，处理
	// 假设角色有wing
    // ——————————————————————————
    private IEnumerator ChangeRoleModel(object obj)
    {
		// Any argument that is not a MallChangeRoleParam ends the coroutine at once.
		MallChangeRoleParam param = obj as MallChangeRoleParam;
        if(param != null)
        {
			Sex_Type sexType		= param.m_SexType;
			MallUICategory category = param.m_Category;
			IEnumerator itor		= null;
			
			// The filter is set before any loading, so CurrentPlayer and the gender checks in
			// undressing already see the new side.
			MallGenderFilter.GenderFilter = sexType;

			// The opposite-sex character is built only on the first switch and reused until
			// ProcBefroeHideWind destroys it.
			if(sexType != m_sexyTypeSelf && m_playerOtherSex == null)
			{
				LoadingControl.ShowLoading(true);
				
				BriefAttr brief = new BriefAttr();
				// Builds a brief for the opposite sex to the player and copies the player's skin
				// colour when the main player exists.
				if(m_sexyTypeSelf != Sex_Type.Male)
				{
					brief.m_strRoleName = "Boy";
					brief.m_bIsBoy = true;
				}
				else
				{
					brief.m_strRoleName = "Girl";
					brief.m_bIsBoy = false;
				}

				PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
				if (gtMainPlayer != null)
				{
					brief.m_nSkinColor = gtMainPlayer.RoleAttr.SkinColor;
				}

				m_playerOtherSex = PlayerManager.CreateLogic(brief, false, null, null);
				
				// Create body objects
				itor = m_playerOtherSex.CreatePhysics(false, PhysicsType.Player);
				while( itor.MoveNext() )
				{
					yield return null;
				}
				
				// Move from center
				Vector3 pos = m_playerOtherSex.transform.position;
				// Moves the body to x -10000 while keeping y and z; the UI role camera set up in
				// _SetShowPlayer displays it.
				m_playerOtherSex.transform.position = new Vector3(-10000.0f, pos.y, pos.z);
				
				// Waiting for body creating
				while( !m_playerOtherSex.BodyCreated )
				{
					// Waits frame by frame until the body reports it is created, then removes the
					// loading screen.
					yield return null;
				}

				LoadingControl.ShowLoading(false);
			}
			
			// The icon sprite is chosen from the target sex on every switch.
			m_iconGender.spriteName = sexType == Sex_Type.Male ? "sc_nv" : "sc_nan";
			// Only one character has a UI role camera at a time. The other character's camera is
			// destroyed before the shown one gets a new camera and fitting session.
			if(sexType == m_sexyTypeSelf)
			{
				if(null != m_playerOtherSex)
				{	
					m_playerOtherSex.DestroyUIRoleCamera();
				}
				_SetShowPlayer(m_playerMain);
			}
			else
			{
				m_playerMain.DestroyUIRoleCamera();
				_SetShowPlayer(m_playerOtherSex);

				if( null != m_playerOtherSex.RoleStyle )
				{
					// Replays ChangeMoveAnimation on the opposite-sex character for each fitted
					// cloth slot and item.
					foreach(var item in m_MallFitting.CurrentFittingCloths)
					{
						m_playerOtherSex.RoleStyle.ChangeMoveAnimation(item.Value, item.Key);
					}
				}
			}

            // Offcloth extend things
			itor = ProcUndress_Vehicle();
			// Any vehicle being tried on is taken off on each switch, which also clears badge slot
			// 0.
			while (itor.MoveNext())
			{
				yield return null;
			}

            // Refresh Badge Ui
            int tempBadgePos = Fitting.GetIdleBadgePos();
			// Refreshes only the slot at the idle badge position. A stored badge id fills it with
			// that item's info, an id of 0 empties it, and an invalid position changes nothing.
			List<uint> tempBadgeList = Fitting.CurrentFittingBadges;
			uint tempCurBadge = 0;
			if (Fitting.IsValidBadgePos(tempBadgePos))
			{
				tempCurBadge = tempBadgeList[ tempBadgePos ];
				if (tempCurBadge != 0)
				{
					CItemInfo tempItemInfo = ItemDataMgr.GetByID(tempCurBadge);
					m_arrMallBadgeGrid[ tempBadgePos ].SetBadgeItem(tempItemInfo);
				}
				else
				{
					m_arrMallBadgeGrid[ tempBadgePos ].InitBadgeGrid();
				}
			}

            // Refresh Goods UI
            ClearData();
			// Finishes by loading the requested category, which does nothing until the goods list
			// has arrived.
			_LoadMallGoods(category);
        }
    }

    // ——————————————————————————
    // 点击穿戴某件衣服
    // ——————————————————————————
    public void DressGoodsUnit(MallGoodsItem goodsUnit)
    {
        // A null unit is logged and ignored. Clicks made while a dress is running are dropped, not
        // queued.
        if (null == goodsUnit)
        {
            Debug.LogError("Unbelievable! The clicked goods unit is null.");
            return;
        }

        if (m_bProcDressing)
        {
            return;
        }

        MainCoroutine.mainCoroutine.StartCoroutine( ProcDress(goodsUnit.ItemInfo) );
    }

    void OnDownPackageCallBk()
    {
        // Yes on the download tip opens the package download.
        GlobalFunc.ShowDownloadPackage();
    }

    // ——————————————————————————
    // 穿戴某件商品
    // ——————————————————————————
    private IEnumerator ProcDress(CItemInfo itemInfo)
    {
        // m_bProcDressing stays set for the whole dispatch and is cleared after the list refresh,
        // so any dress request started meanwhile ends immediately.
        if (null == itemInfo)
        {
            yield break;
        }

        if (m_bProcDressing)
        {
            yield break;
        }

        m_bProcDressing = true;
        m_clickedGoods = itemInfo;

        if (itemInfo.IsCloth())
        {
            // With the new package type, a cloth not marked new prompts for the resource download,
            // but the try-on goes ahead without waiting for the answer.
            if (CommonValue.s_PackageType == Package_Type.New && !m_clickedGoods.m_bIsNew)
            {
                string downLoadPackage = SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, GlobalValue.PackageSize);
                TipsBoxMgr.ShowYesNoTipsBox(downLoadPackage, OnDownPackageCallBk, null);
            }
            // Each item kind is tried on by its own helper, stepped here one MoveNext per frame.
            // An item matching none of the kinds only refreshes the list.
            IEnumerator itor = ProcDress_Cloth(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (itemInfo.IsBadge())
        {
            IEnumerator itor = ProcDress_Badge(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (itemInfo.IsWeddingRing())
        {
            IEnumerator itor = ProcDress_WeddingRing(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (itemInfo.IsVehicle())
        {
            IEnumerator itor = ProcDress_Vehicle(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        m_MallGoodsGrid.RefreshList();
        m_bProcDressing = false;
    }

    // ——————————————————————————
    // 衣服的穿戴处理
    // ——————————————————————————
    private IEnumerator ProcDress_Cloth(CItemInfo itemInfo)
    {
        if (null == itemInfo)
        {
            yield break;
        }

        IEnumerator itor = Fitting.TryOnCloth(itemInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    // ——————————————————————————
    // 徽章的穿戴处理
    // ——————————————————————————
    private IEnumerator ProcDress_Badge(CItemInfo itemInfo)
    {
        if (null == itemInfo)
        {
            yield break;
        }

        // The slot UI is filled before Fitting.TryOnBadge runs, and the index from GetIdleBadgePos
        // is used directly as the array index.
        int badgePos = Fitting.GetIdleBadgePos();
        m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;
        m_arrMallBadgeGrid[badgePos].SetBadgeItem(itemInfo);

        IEnumerator itor = Fitting.TryOnBadge(itemInfo.m_nType);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    // ——————————————————————————
    // 点击穿戴某件衣服
    // ——————————————————————————
    public void UndressGoodsUnit( MallGoodsItem goodsUnit )
    {
        // Null units are ignored. The undress runs on MainCoroutine and ends with a list refresh.
        if(null != goodsUnit)
        {
            MainCoroutine.mainCoroutine.StartCoroutine( ProcUndress(goodsUnit.ItemInfo) );
        }
    }

    // ——————————————————————————
    // 脱下某件商品
    // ——————————————————————————
    private IEnumerator ProcUndress(CItemInfo itemInfo)
    {
        // Clears the clicked goods even when itemInfo is null; only a real item is undressed and
        // refreshes the grid.
        m_clickedGoods = null;
        if (itemInfo != null)
        {
            IEnumerator itor = ProcUndressWithoutRefresh(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_MallGoodsGrid.RefreshList();
        }
    }

    private IEnumerator ProcUndressWithoutRefresh(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            // ProcRefreshMallGoods calls this directly and refreshes the grid once itself.
            uint usItemType = itemInfo.m_nType;

            if (itemInfo.IsCloth())
            {
                IEnumerator itor = Fitting.TryOffCloth(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                // After a cloth is taken off the opposite-sex character, any wing still fitted has
                // its move animation applied again.
                if (MallGenderFilter.GenderFilter != m_sexyTypeSelf && m_playerOtherSex != null && m_playerOtherSex.RoleStyle != null &&
                    m_MallFitting.CurrentFittingCloths.ContainsKey(ItemCloth_Type.ItemCloth_Type_Wing))
                {
                    uint tempItemID = m_MallFitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing];
                    m_playerOtherSex.RoleStyle.ChangeMoveAnimation(tempItemID, ItemCloth_Type.ItemCloth_Type_Wing);
                }
            }
            else if (itemInfo.IsBadge())
            {
                IEnumerator itor = ProcUndress_Badge(usItemType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else if (itemInfo.IsWeddingRing())
            {
                // Taking off a wedding ring only clears badge slot 0; no Fitting call is made.
                int nBadgePos = 0;
                m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();
            }
            else if (itemInfo.IsVehicle())
            {
                IEnumerator itor = ProcUndress_Vehicle();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    private IEnumerator ProcUndress_Badge(uint usItemType)
    {
        // Clears slot 0 and takes off the badge at position 0, whatever value usItemType holds.
        int nBadgePos = 0;

        m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();

        IEnumerator itor = Fitting.TryOffBadge(nBadgePos);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    //买独立功能
    public void BuyMallGoods(MallGoodsItem goodsUnit)
    {
        // Adds the goods type to the cart only if it is not already there; Update shows the new
        // count on the next frame.
        m_clickedGoods = null;
        if (null != goodsUnit)
        {
            uint nItem = goodsUnit.ItemInfo.m_nType;
            if (!MallCartData.ContainsKey(nItem))
            {
                MallCartData.Add(nItem);
            }
        }
    }

    //许愿
    public void DesireMallGoods(MallGoodsItem goodsUnit)
    {
        // Sends the goods type id as a wish request and waits for OnDesireResult, which shows the
        // tip named in the reply.
        m_clickedGoods = null;
        if (null != goodsUnit)
        {
            GameMsg_C2S_MallDesire C2S = new GameMsg_C2S_MallDesire();
            C2S.nTypeID = goodsUnit.GoodsData.m_nType;
            NetworkMgr.SendMsg(C2S);

            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_DESIRERESULT);
        }
    }
    /////////////////////////////////////////////////////////////////
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateAll()
    {
        // Each checkbox handler maps to a category. A few handler names differ from their
        // category: Coupon selects Gold, Jewel selects Decs, Trouser selects Pant and BadgeRing
        // selects WeddingRing.
        _RefreshMallGoodsByUICategory(MallUICategory.All);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateBadge()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Badge);
    }
    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateBadgeRing()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.WeddingRing);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateClothes()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Cloth);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateCoat()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Coat);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateCoupon()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Gold);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateHair()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Hair);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateHot()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Hot);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateJewel()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Decs);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateNew()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.New);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateOther()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Other);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateProp()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Prop);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateRebate()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Rebate);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateShoes()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Shoes);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateTrouser()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Pant);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateWing()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Wing);
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivatePrecious()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Precious);
    }
	
	// ——————————————————————
	// 刷新物品列表
	// ——————————————————————
	private void _RefreshMallGoodsByUICategory( MallUICategory category )
	{
		// The category label is updated even when _RefreshMallGoods then finds the filter
		// unchanged and skips the grid.
		IMallUICategoryInfo info = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(category);
		if(info != null)
		{
			_UpdateGoodsType(info.CategoryName);
			_RefreshMallGoods(info.GoodsTypes, mCurGoodsCoinType);
		}
		else
		{
			Debug.LogError("IMallUICategoryInfo in not in factory,the type is : " + category.ToString());
		}
	}
	
    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateCoinAll()
    {
        // The coin handlers only record the choice. The grid changes on the next category click or
        // when OnClick_MenuBK re-applies the current types.
        mCurGoodsCoinType = GoodsCoinCategory.ALL;
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateCoinMB()
    {
        mCurGoodsCoinType = GoodsCoinCategory.MB;
    }

    // ——————————————————————————
    // 筛选物品类型
    // ——————————————————————————
    private void OnActivateCoinGold()
    {
        mCurGoodsCoinType = GoodsCoinCategory.GlodCoin;
    }

    // ——————————————————————————
    // 根据物品类型进行物品列表更新
    // ——————————————————————————
    private void _RefreshMallGoods(GoodsType[] arrGoodsType, GoodsCoinCategory coinType)
    {
        // Closes the submenu on every call, whether or not the grid reloads.
        _HideSubMenu();

        // Reloads only when the types or the coin filter differ from the last load, and then
        // resets the sort so that a new filter starts in default order. For example, clicking Hair
        // twice reloads only once.
        if (!EqualGoodsType(mLastGoodsType, arrGoodsType) || !mLastGoodsCoinType.Equals(coinType))
        {
            mLastGoodsType = arrGoodsType;
            mLastGoodsCoinType = coinType;

            mCurGoodsType = arrGoodsType;
            mCurGoodsCoinType = coinType;

            SortStateFitler.ResetDefault();
            _RefreshBtn_SortPrice();

            m_MallGoodsGrid.RefreshGoods_ByTypeArray(arrGoodsType, coinType);
        }
    }

    private bool EqualGoodsType(GoodsType[] oneType, GoodsType[] otherType)
    {
        // Two nulls match; a null and a non-null array do not.
        if (oneType == null)
        {
            return (otherType == null);
        }
        else if (otherType == null)
        {
            return false;
        }

        // Order does not matter: {HAIRSTYLE, JACKET} equals {JACKET, HAIRSTYLE}, because each
        // element of the first array is looked up in the second.
        if (oneType.Length != otherType.Length)
        {
            return false;
        }

        List<GoodsType> listOtherType = new List<GoodsType>(otherType);

        for (int i = 0, iMax = oneType.Length; i < iMax; ++i)
        {
            if (!listOtherType.Contains(oneType[i]))
            {
                return false;
            }
        }

        return true;
    }

    private void _UpdateGoodsType(string strText)
    {
        m_lblGoodsType.text = strText;
    }
    
    // ——————————————————————————
    // 隐藏子菜单
    // ——————————————————————————
    private void OnClick_MenuBK()
    {
        // Clicking the menu background closes the submenu and applies a changed coin filter to the
        // current types.
        _RefreshMallGoods(mCurGoodsType, mCurGoodsCoinType);
    }

    // ——————————————————————————
    // 隐藏子菜单
    // ——————————————————————————
    private void _HideSubMenu()
    {
        if (m_goMenuUI.activeSelf)
        {
            m_FSMSubMenu.SendEvent("in");
        }
    }

    // ——————————————————————————
    // 排序
    // ——————————————————————————
    private void OnClick_SortPrice()
    {
        // Steps the sort state through the SortType values in order and wraps back to the default
        // at SortType_Count. The default state reloads the current filter to restore the original
        // order, while other states call RefreshGoods_BySortState.
        SortStateFitler.SortState += 1;
        if ((int)SortStateFitler.SortState >= (int)SortType.SortType_Count)
        {
            SortStateFitler.ResetDefault();
        }

        _RefreshBtn_SortPrice();

        if (SortStateFitler.SortState == SortType.SortType_Default)
        {
            m_MallGoodsGrid.RefreshGoods_ByTypeArray(mCurGoodsType, mCurGoodsCoinType);
        }
        else
        {
            m_MallGoodsGrid.RefreshGoods_BySortState();
        }
    }

    // ——————————————————————————
    // 更新按钮状态
    // ——————————————————————————
    private void _RefreshBtn_SortPrice()
    {
        // Price up and price down show the price label with the matching arrow sprite; any other
        // state shows the default label and hides the arrow.
        bool bDefault = true;
        string strSortState = string.Empty;
        if (SortStateFitler.SortState == SortType.SortType_Price_UP)
        {
            bDefault = false;
            strSortState = "paixu_up";
        }
        else if (SortStateFitler.SortState == SortType.SortType_Price_Down)
        {
            bDefault = false;
            strSortState = "paixu_down";
        }

        m_LblDefaultSort.gameObject.SetActive(bDefault);
        m_LblPriceSort.gameObject.SetActive(!bDefault);
        if (strSortState == string.Empty)
        {
            m_arrowSortPrice.gameObject.SetActive(false);
        }
        else
        {
            m_arrowSortPrice.gameObject.SetActive(true);
            m_arrowSortPrice.spriteName = strSortState;
        }
    }

    // ——————————————————————————							
    // 热搜推荐
    // ——————————————————————————
    private void OnClick_HotCommend()
    {
        // Gets the recommended outfit from the fitting and tries it on in a MainCoroutine
        // coroutine.
        CHotCommend hotCommend = Fitting.GetHotCommendData();
        MainCoroutine.mainCoroutine.StartCoroutine(TryOnHotCommend(hotCommend));
    }

    // ——————————————————————————							
    // 试穿热搜
    // ——————————————————————————
    private IEnumerator TryOnHotCommend(CHotCommend hotCommend)
    {
        // Needs both a recommendation and a valid fitting. It reverts the current look first, then
        // dresses each listed goods in turn.
        if (hotCommend != null && Fitting.IsValid())
        {
            LoadingControl.ShowLoading(true);

            // 还原
            IEnumerator itorRevert = ProcWhileRestore();
            while (itorRevert.MoveNext())
            {
                yield return null;
            }

            List<uint> listGoods = hotCommend.ListGoods;
            int goodsCount = listGoods.Count;

            for(int i = 0; i < goodsCount; i++)
            {
                // Goods the mall does not sell are skipped. Each ProcDress finishes before the
                // next one starts, so the m_bProcDressing guard does not drop this list's own
                // items.
                MallGood mallGood = MallGoodsData.GetMallGoods(listGoods[i]);
                if (mallGood != null)
                {
                    IEnumerator itor = ProcDress(mallGood.m_ItemInfo);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            LoadingControl.ShowLoading(false);
        }
    }

    // ——————————————————————————
    // 开始拍照
    // ——————————————————————————
    private void OnStartPhotoCapture()
    {
        if (m_SharePhotoCtrl != null)
        {
            // Collects non-zero fitted cloth ids only when the main player has a RoleItem, then
            // joins them with m_SplitFlag and no trailing separator. Ids 1001 and 2002 give
            // "1001|2002", and an empty list gives an empty string.
            PlayerItem roleItem = CommonLogicData.MainPlayer.RoleItem;
            List<uint> socialData = new List<uint>();
            if (roleItem != null)
            {
                foreach (KeyValuePair<ItemCloth_Type, uint> fittingCloth in m_MallFitting.CurrentFittingCloths)
                {
                    if (fittingCloth.Value != 0)
                    {
                        socialData.Add(fittingCloth.Value);
                    }
                }
            }

            StringBuilder strData = new StringBuilder();
            for (int i = 0; i < socialData.Count; i++)
            {
                strData.Append(socialData[i]);
                if (i + 1 != socialData.Count)
                {
                    strData.Append(m_SplitFlag);
                }
            }
            // Stores the payload in ShareData.ExData and shows the share panel for the shot.
            ShareData.ExData = strData.ToString();
            m_SharePhotoCtrl.gameObject.SetActive(true);
        }
    }

    // ——————————————————————————
    // 结束拍照
    // ——————————————————————————
    private void OnEndPhotoCapture()
    {
        if (m_SharePhotoCtrl != null)
        {
            m_SharePhotoCtrl.gameObject.SetActive(false);
        }
    }

    private void OnCanSocialShareFirst(GameMsgBase msg)
    {
        // Runs the capture setup again when the server reports the mall can be shared, so the
        // share camera can replace the plain capture.
        InitPhotoCaptureControl();
    }

    private void OnDesireResult(GameMsgBase msg)
    {
        // The reply's string is used as a SystemTips key.
        if (msg == null)
        {
            return;
        }
        GameMsg_S2C_MallDesireResult getMsg = (GameMsg_S2C_MallDesireResult)msg;
        if (getMsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(getMsg.strReturn), null);
        }
    }

    // ——————————————————————————
    // 穿戴婚戒
    // ——————————————————————————
    private IEnumerator ProcDress_WeddingRing(CItemInfo itemInfo)
    {
        if (null == itemInfo)
        {
            yield break;
        }

        // A wedding ring fills the idle badge slot through the slot's own SetWeddingRingItem
        // coroutine; no Fitting try-on call is made.
        int badgePos = Fitting.GetIdleBadgePos();
        m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;

        IEnumerator itor = m_arrMallBadgeGrid[badgePos].SetWeddingRingItem(itemInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    private IEnumerator ProcDress_Vehicle(CItemInfo itemInfo)
    {
        if (null == itemInfo)
        {
            yield break;
        }

        // A vehicle is shown in the idle badge slot and tried on through Fitting.TryOnVehicle.
        int badgePos = Fitting.GetIdleBadgePos();
        m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;
        m_arrMallBadgeGrid[badgePos].SetBadgeItem(itemInfo);

        IEnumerator itor = Fitting.TryOnVehicle(itemInfo.m_nType);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    private IEnumerator ProcUndress_Vehicle()
    {
        // Clears slot 0 before taking the vehicle off. ChangeRoleModel calls this on every gender
        // switch.
        int nBadgePos = 0;
        m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();

        IEnumerator itor = Fitting.TryOffVehicle();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public void OnMallGoodsChanged(GameMsgBase msg)
    {
        GameMsg_S2C_AllMallGoodsInfo msgInfo = (GameMsg_S2C_AllMallGoodsInfo)msg;
        // Goods arrive in parts, and only the part whose index equals the total triggers the
        // refresh. With the cart open, the refresh runs at once; otherwise it runs after the
        // player confirms the update tip.
        if (msgInfo.m_CurrentIndex == msgInfo.m_Total)
        {
			if(UIMgr.IsUIShowing(UIFlag.UI_MallCart))
			{
				ProcRefreshMallGoods();
			}
			else
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_HotUpdate_Mall"), ProcRefreshMallGoods);
			}
        }
    }

    public void ProcRefreshMallGoods()
    {
        // 购物车中物品更新
        MallGood tempMallGood = null;
        // Changes are gathered first and applied after the loop, because a Dictionary cannot be
        // changed while it is being enumerated.
        List<uint> listRemove = new List<uint>();
        List<uint> listChanged = new List<uint>();
        // Cart goods no longer sold are removed; the ones IsGoodsUnchanged reports false for are
        // removed and added again to pick up their new data.
        foreach (KeyValuePair<uint, MallGood> item in MallCartData.Data)
        {
            tempMallGood = MallGoodsData.GetMallGoods(item.Key);
            if (tempMallGood == null)
            {
                listRemove.Add(item.Key);
            }
            else
            {
                if (!tempMallGood.IsGoodsUnchanged(item.Value))
                {
                    listChanged.Add(item.Key);
                }
            }
        }

        for (int i = 0, iMax = listRemove.Count; i < iMax; ++i)
        {
            MallCartData.Remove(listRemove[i]);
        }

        // Removing and re-adding an entry rebuilds it from the id, so the cart follows the updated
        // goods data.
        for (int j = 0, jMax = listChanged.Count; j < jMax; ++j)
        {
            uint itemType = listChanged[j];
            MallCartData.Remove(itemType);
            MallCartData.Add(itemType);
        }

        // 试穿物品更新
        List<uint> FittingType = Fitting.GetCurFittingList();
        // Walks the fitting list backwards. Each try-on item no longer sold is taken off in its
        // own MainCoroutine coroutine, with no grid refresh per item.
        if (FittingType != null)
        {
            for (var i = FittingType.Count - 1; i > -1; --i)
            {
                tempMallGood = MallGoodsData.GetMallGoods(FittingType[i]);
                if (tempMallGood == null)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(ProcUndressWithoutRefresh(ItemDataMgr.GetByID(FittingType[i])));
                }
            }
        }

        m_clickedGoods = null;

        // Ends with a single grid reload for the current filter, after resetting the sort button
        // display.
        _RefreshBtn_SortPrice();
        m_MallGoodsGrid.RefreshGoods_ByTypeArray(mCurGoodsType, mCurGoodsCoinType);
    }

    /// <summary>
    /// show new guide tips
    /// </summary>
    private void ShowNewGuideTips()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            TipsBoxMgr.ShowOKTipsBox(NewGuideData.m_GuideTips, null);
        }
    }

    /// <summary>
    /// show new guide arrow
    /// </summary>
    public void ShowNewGuideArrow(Transform transItem, Transform trans, GuideArrowDir dir)
    {
        // With blocking on, the arrow gets a screen box 120 pixels wide and 140 high centred on
        // the item. An item projected to (400, 300) gives corners (340, 370) and (460, 230).
        if (NewGuideData.m_GuideBlocking)
        {
            Vector3 screenPosTemp = m_MainCamera.WorldToScreenPoint(transItem.position);
            Vector3 screenPosLeftTop = new Vector3(screenPosTemp.x - 60, screenPosTemp.y + 70, screenPosTemp.z);
            Vector3 screenPosRightBottom = new Vector3(screenPosTemp.x + 60, screenPosTemp.y - 70, screenPosTemp.z);
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(trans, dir, screenPosLeftTop, screenPosRightBottom);
        }
        else
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(trans, dir);
        }
    }

    /// <summary>
    /// show new guide arrow
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // Draws the close-button arrow only in the head-icon quest state of the mall guide, after
        // ShowNewGuideArrow_Close has set m_bGuideCloseMall. OnReceiveGuideExperienceCard calls
        // the two methods in that order.
        if (NewGuideData.m_GuideQuestState == (int)GuideQuestState.GUIDE_HEADICON &&
            NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall && m_bGuideCloseMall)
        {
            if (NewGuideData.m_GuideBlocking)
            {
                Vector3 screenPosLeftTop = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseTL.position);
                Vector3 screenPosRightBottom = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseBR.position);
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.L2R, screenPosLeftTop, screenPosRightBottom);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.L2R);
            }
        }
    }

    /// <summary>
    /// 关闭新手指引箭头，指引玩家去背包界面
    /// </summary>
    private void ShowNewGuideArrow_Close()
    {
        // Only sets the flag; the drawing is left to the parameterless ShowNewGuideArrow.
        if (NewGuideData.m_GuideQuestState == (int)GuideQuestState.GUIDE_HEADICON && m_bInGuide &&
            NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            m_bGuideCloseMall = true;
        }
    }

    private void ShowNewGuideArrow_Cart()
    {
        // 显示购物车guide
        if (m_bInGuide && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall && !m_bShowCartGuide)
        {
            // Update calls this every frame while the cart holds goods. m_bShowCartGuide limits it
            // to one attachment until a successful buy clears the flag.
            if (NewGuideData.m_GuideBlocking)
            {
                Vector3 screenPosLeftTop = m_MainCamera.WorldToScreenPoint(m_NewGuideCartTL.position);
                Vector3 screenPosRightBottom = m_MainCamera.WorldToScreenPoint(m_NewGuideCartBR.position);
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCartDock, GuideArrowDir.L2R, screenPosLeftTop, screenPosRightBottom);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCartDock, GuideArrowDir.L2R);
            }

            m_bShowCartGuide = true;
        }
    }

    /// <summary>
    /// hide new guide arrow
    /// </summary>
    private void HideNewGuideArrow()
    {
        // Detaches the arrow only while this window is running the mall guide.
        if (m_bInGuide && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    private void RequestExperienceCard()
    {
        // Defaults to "already asked", so the request goes out only in the mall guide step, for a
        // main player who has not asked yet.
        bool hasAskedExperienceCard = true;
        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        if (gtMainPlayer != null && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            hasAskedExperienceCard = gtMainPlayer.RoleAttr.HasAskedExperienceCard();
        }

        if (!hasAskedExperienceCard)
        {
            // 领取新手礼包
            GameMsg_C2S_ReceiveGuideExperienceCard experienceCardMsg = new GameMsg_C2S_ReceiveGuideExperienceCard();
            NetworkMgr.SendMsg(experienceCardMsg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_ReceiveGuideExperienceCard);
        }
    }

    private void OnReceiveGuideExperienceCard(GameMsgBase msg)
    {
        GameMsg_S2C_ReceiveGuideExperienceCard receivedMsg = msg as GameMsg_S2C_ReceiveGuideExperienceCard;
        // Result 0 shows the guide tip. Any other result sets the close flag and then draws the
        // close-button arrow.
        if (receivedMsg.m_Res == 0)
        {
            ShowNewGuideTips();
        }
        else
        {
            ShowNewGuideArrow_Close();
            ShowNewGuideArrow();
        }
    }

    private void OnClickLibrary()
    {
        // Passes this window's flag and either the full UIMallExData or, when there is none, the
        // boxed m_FromWhere. These are the two ExData forms that OnShowWnd accepts.
        HandbookUIParam uiParam = new HandbookUIParam();
        uiParam.mFromUIFlag = UIID;
        uiParam.mParam = mExData;
        if (mExData == null)
        {
            uiParam.mParam = m_FromWhere;
        }
        UIMgr.ShowUISync(UIFlag.UI_Handbook, uiParam, UIID);
    }
}
