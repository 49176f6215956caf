/*
 * Runs the item bag window, which has two views: the player's bag and a storage area. It shows
 * currency, badge and wedding-ring slots, and a 3D model of the player that can try on clothes.
 * OnShowWnd saves the player's state, adds a role camera and listeners, then InitItemBag fills
 * labels, grids and slots. Server handlers registered in Start keep these views in sync. Clicks
 * send C2S requests and block on the reply through MsgWaitControl. A long press, timed in Update,
 * starts an arrange session. Items are collected in mArrangeItemList, and on finish one move
 * message is sent; its success reply records destination info that the grids read through
 * NeedArrange and ClearDestInfo. mCategory decides which grid receives search, filter and refresh
 * calls.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Logic.CoolDownData;
using LoveDance.Client.Logic.Itembag;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Gene;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.SystemSetting;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;

public class ItemBagControl : UIWnd, IUISearchHandler
{
    /// <summary>
    /// Passed to CreateUIRoleCamera, and used to turn an item's world position into the screen
    /// point where the arrange animation starts.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera;
    /// <summary>
    /// Holds the clothes being tried on. It lives as long as the control, and InitItemBag prepares
    /// it again with the owner player on every show.
    /// </summary>
    private ItemBagFitting m_ItemBagFitting = new ItemBagFitting();
    /// <summary>
    /// The world positions of m_PlayerTL and m_PlayerBR are passed to CreateUIRoleCamera as the
    /// corners of the area where the player model is drawn.
    /// </summary>
    [SerializeField]
    private Transform m_PlayerTL;
    [SerializeField]
    private Transform m_PlayerBR;
    [SerializeField]
    private ItemBagGrid m_ItemBagGrid;
    [SerializeField]
    private ItemBagStoreGrid m_StoreGrid;
    /// <summary>
    /// Badge slots by position. Index i is the slot number passed to SetAsOpen and read from the
    /// badge column. IsAllBadgeOpen reads the last element, so the array must not be empty.
    /// </summary>
    [SerializeField]
    private ItemBagBadge[] m_ItemBagBadge;
    /// <summary>
    /// Reuses the badge slot component for the single wedding-ring slot. RefreshWeddingRing always
    /// opens it at position 0.
    /// </summary>
    [SerializeField]
    private ItemBagBadge m_ItemBagWeddingRing;
    [SerializeField]
    private UILabel m_MCoinLabel = null;
    [SerializeField]
    private UILabel m_GCoinLabel = null;
    [SerializeField]
    private UILabel m_MBindLabel = null;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl = null;
    /// <summary>
    /// Turned on or off by Update about every half second, depending on whether the try-on outfit
    /// differs from what is equipped.
    /// </summary>
    [SerializeField]
    private GameObject m_SaveEffect = null;

    [SerializeField]
    private ItemBag_ClothGroup m_ClothGrop;
    /// <summary>
    /// Anchor for the guide arrow during the dress step. The matching TL/BR corners are projected
    /// through m_SecondCamera when the guide is blocking.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideColthDock;
    [SerializeField]
    private Transform m_NewGuideColthDockTL;
    [SerializeField]
    private Transform m_NewGuideColthDockBR;
    /// <summary>
    /// Anchor for the guide arrow that points at closing the window, used when the guide quest
    /// state is exactly 4.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideCloseDock;
    [SerializeField]
    private Transform m_NewGuideCloseDockTL;
    [SerializeField]
    private Transform m_NewGuideCloseDockBR;

    // 多物品管理 增加使用界面脚本
    [SerializeField]
    private ItemBagMutipleUse m_MutipleUse;

    [SerializeField]
    private ClothEffect_GroupCtrl m_ClothEffectGroupCtrl;
    [SerializeField]
    private ClothEffect_ItemBagDetailCtrl m_EffectEquipDetailCtrl;
    /// <summary>
    /// Shown only while ShowBtnClothEffectGroup returns true. The check runs on show and after
    /// every item refresh.
    /// </summary>
    [SerializeField]
    private GameObject m_BtnClothEffect;

    /// <summary>
    /// Shows the equipped-badge count against the open slot count, filled in by RefreshBadgeCount.
    /// </summary>
    [SerializeField]
    private UILabel m_LblBadgeCount;

    /// <summary>
    /// Refreshed on every frame from Update.
    /// </summary>
    [SerializeField]
    private UIDragPanelDirectionCtrl m_FilterDirectionCtrl;

    /// <summary>
    /// Set to the main player in OnShowWnd. Most methods use it without a null check, so they
    /// depend on OnShowWnd having run first.
    /// </summary>
    private PlayerBase m_OwnerPlayer = null;
    /// <summary>
    /// Seconds added up in Update while the fitting is valid. Reset to 0 each time the save-effect
    /// check runs.
    /// </summary>
    private float m_fIntervalSaveEffect = 0.0f;

    /// <summary>
    /// Used only to project the guide dock corners to screen points.
    /// </summary>
    [SerializeField]
    private Camera m_SecondCamera;
    [SerializeField]
    private UILabel m_LabelStoreCount;
    /// <summary>
    /// Active only in the bag view and only outside an arrange session (see SetSecondUIState).
    /// </summary>
    [SerializeField]
    private GameObject[] m_ItemContentArray;
    /// <summary>
    /// Active whenever the storage view is selected, whether or not an arrange session is running.
    /// </summary>
    [SerializeField]
    private GameObject m_StoargeContent;
    [SerializeField]
    private SearchUI m_SearchUI;
    [SerializeField]
    private GameObject m_ArrangeContent;
    /// <summary>
    /// Each zone shows its own objects only when its serialized category matches the current one.
    /// </summary>
    [SerializeField]
    private ZoneArea[] m_ArrayZones;
    [SerializeField]
    private UIImageButton m_BtnSwitch;
    [SerializeField]
    private Glob_HelpCtrl m_HelpCtrl;
    [SerializeField]
    private ArrangeAni m_ArrangeAni;
    /// <summary>
    /// Their outline effect is removed while arranging, along with disabling the switch button.
    /// </summary>
    [SerializeField]
    private UILabel[] m_SwitchLabels;
    [SerializeField]
    private ItemBagGuide m_ItemBagGuide;
    [SerializeField]
    private GameObject m_BtnHandbook;

    /// <summary>
    /// How many seconds a press must last before Update starts an arrange session.
    /// </summary>
    [SerializeField]
    private float mEnterLongPressTime = 0.7f;
    [SerializeField]
    private GameObject m_BtnReturn;
    /// <summary>
    /// Active while at least one item is waiting to be moved (see ShowArrangeEffect).
    /// </summary>
    [SerializeField]
    private GameObject m_ArrangeEffect;

    /// <summary>
    /// The window to return to on exit. It comes from the ExData of the show call, either from
    /// UIItemBagExData.m_FromUIFlag or from a plain UIFlag.
    /// </summary>
    private UIFlag m_FromWhere;
    /// <summary>
    /// Set to true when ExitItemBag has already reverted the fitting, so that OnHideWnd does not
    /// start a second revert.
    /// </summary>
    private bool m_bHasRevert = false;
    /// <summary>
    /// The player's move type before the window opened. OnHideWnd writes it back.
    /// </summary>
    private PlayerMoveType m_LastPlayerMoveType;

    /// <summary>
    /// Null when the window was opened with a plain UIFlag, or with no ExData at all. Cleared on
    /// hide.
    /// </summary>
    private UIItemBagExData m_ExData;

    /// <summary>
    /// The active view. Search, filter, refresh and move-result handling go to the bag grid or the
    /// store grid based on this value.
    /// </summary>
    private ItemBagCategory mCategory;

    public enum ItemBagCategory
    {
        Bag = 0,
        Store,
    }

    /// <summary>
    /// Gives other components access to the try-on state kept by this window.
    /// </summary>
    public ItemBagFitting Fitting
    {
        get { return m_ItemBagFitting; }
    }

    public ClothEffect_ItemBagDetailCtrl EffectEquipDetailCtrl
    {
        get { return m_EffectEquipDetailCtrl; }
    }

    public Camera MainCamera
    {
        get { return m_MainCamera; }
    }
    /// <summary>
    /// Item type of the last cloth clicked in the bag. Clicking the same type again sets it back to
    /// 0. Clicks on any other kind of item, and each show of the window, also set it to 0.
    /// </summary>
    public uint ClothEffectChoosedItem
    {
        get;
        private set;
    }
    public UIFlag InitFromFlag
    {
        // Example: with ExData whose init flag is None or UI_ClothEffect, the result is
        // m_FromWhere. With any other init flag, that flag is returned. With no ExData,
        // m_FromWhere is returned.
        get {
            UIFlag ret = m_FromWhere;
            if (null != m_ExData && UIFlag.UI_ClothEffect != m_ExData.m_InitFlag && UIFlag.None != m_ExData.m_InitFlag)
            {
                ret = m_ExData.m_InitFlag;
            }

            return ret;
        }
    }
    // 在整理之中
    private bool mInArrange = false;
    /// <summary>
    /// The setter also updates the second UI layer and refreshes grid cell states. InitItemBag
    /// writes mInArrange directly, which skips both.
    /// </summary>
    public bool InArrange
    {
        get { return mInArrange; }
        set
        {
            mInArrange = value;
            SetSecondUIState(mCategory, mInArrange);
            RefershGridState();
        }
    }

    /// <summary>
    /// Items chosen for moving in the current arrange session. OnMoveItem appends without a
    /// duplicate check. Exit, a finish with nothing chosen, a move success and InitItemBag all
    /// clear the list.
    /// </summary>
    private List<CItemBase> mArrangeItemList = new List<CItemBase>();
    // 已完成整理返回的信息
    private List<MoveItemInfo> mListDestInfo = new List<MoveItemInfo>();
    /// <summary>
    /// Grows by each successful move reply. It is kept until ClearDestInfo is called, so entries
    /// from several moves can add up.
    /// </summary>
    public List<MoveItemInfo> ListDestInfo
    {
        get { return mListDestInfo; }
    }

    /// <summary>
    /// mInPressItem is true while an item is held. mPressTime is the absolute Time.time after which
    /// Update treats the press as long.
    /// </summary>
    private bool mInPressItem = false;
    private float mPressTime = 0;

    public ItemBagGuide BagGuide
    {
        get { return m_ItemBagGuide; }
    }
    /// <summary>
    /// The number of items waiting to be moved in the current arrange session.
    /// </summary>
    public int MoveItemCount
    {
        get { return mArrangeItemList.Count; }
    }

    /// <summary>
    /// Set by a storage-capacity success and read only once through AddStorageCapacity, which
    /// resets it.
    /// </summary>
    private bool mAddStorageCapacity = false;
    /// <summary>
    /// The view that was active when the last move succeeded. NeedArrange compares it with the view
    /// that asks.
    /// </summary>
    private ItemBagCategory mDestCategory = ItemBagCategory.Bag;
    /// <summary>
    /// The last filter applied. RefreshCurrentGrid applies it again after capacity changes.
    /// </summary>
    private ItemBagFilter mCurrentFilter = ItemBagFilter.ALL;
    /// <summary>
    /// Searches only the grid of the active view. Empty or null text never reaches a grid, so
    /// hasSearchResult stays false and the not-found tip is shown. Text with no match still resets
    /// the grid by name before the tip appears.
    /// </summary>
    public void OnSearch(string text)
    {
        bool hasSearchResult = false;

        if (!string.IsNullOrEmpty(text))
        {
            if (mCategory == ItemBagCategory.Bag)
            {
                hasSearchResult = m_ItemBagGrid.HasSearchResult(text);
                m_ItemBagGrid.ResetByName(text);
            }
            else
            {
                hasSearchResult = m_StoreGrid.HasSearchResult(text);
                m_StoreGrid.ResetByName(text);
            }
        }

        if (!hasSearchResult)
        {
            string tips = SystemTips.GetTipsContent("Goods_SearchGoods_Null");
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    /// <summary>
    /// Network handlers are registered once, when the component starts. Messenger listeners, by
    /// contrast, are added on each show and removed on hide.
    /// </summary>
    void Start()
    {
        RegisterMsg();
        m_SearchUI.SetHandler(this);
    }

    void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ItemColumn, OnRefreshItemColumn);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_ChangeEquipItemFail, OnChangeEquipItemFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_TransformIDRefresh, OnRefreshTransformID);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetCoolDown, OnGetCoolDown);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_UpdateCoolDown, OnUpdateCoolDown);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_AddStorageFail, OnAddStorageFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_AddStorageSuccess, OnAddStorageSuccess);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_MoveItemFail, OnMoveItemFail);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_MoveItemSuccess, OnMoveItemSuccess);
    }

    /// <summary>
    /// Order matters here. The player's move type is saved before being replaced with the system
    /// default. The vehicle is hidden and the role camera is created before the scrutinize control
    /// takes the player. All of this must happen before InitItemBag reads m_OwnerPlayer.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        ClothEffectChoosedItem = 0;

        Messenger.AddListener("NewGuide_ShowGuideArrow_BagUseItem", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_ShowGuideArrow_BagTryOnCloth", ShowNewGuideArrow);

        Messenger<ItemBagGuide.ItemBagGuideStep>.AddListener("ItemBagShowGuide", ShowBagGuide);

        m_OwnerPlayer = CommonLogicData.MainPlayer;

        m_LastPlayerMoveType = m_OwnerPlayer.PlayerMoveType;
        m_OwnerPlayer.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
        m_OwnerPlayer.ShowVehicle(false);
        m_OwnerPlayer.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
        m_ScrutinizeControl.TargetPlayer = m_OwnerPlayer;

        // ExData is either a UIItemBagExData or a boxed UIFlag. Any other type would fail the
        // unboxing cast below.
        if (null != wndData.ExData)
        {
            m_ExData = wndData.ExData as UIItemBagExData;

            if (null != m_ExData)
            {
                m_FromWhere = m_ExData.m_FromUIFlag;
            }
            else
            {
                m_FromWhere = (UIFlag)wndData.ExData;
            }

            // When opened from a room, the server is told that the player is in the equip screen,
            // but only if the current scene has a RoomScene. ExitItemBag sends the matching
            // out-equip message.
            if (m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom)
            {
                if (null != CSceneBehaviour.Current)
                {
                    RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
                    if (null != roomScene)
                    {
                        RoomData.HasInEquip = true;
                        GameMsg_C2S_InEquip inEquipMsg = new GameMsg_C2S_InEquip();
                        inEquipMsg.m_nRoomType = (byte)RoomData.RoomType;
                        NetworkMgr.SendMsg(inEquipMsg);                   }
                }
            }
            else if(m_FromWhere == UIFlag.UI_AmusementRoom)
            {
                if(null != AmusementUI_Control.amusementcontrol)
                {
                    AmusementUI_Control.amusementcontrol.RequestStopPose();
                }
            }
        }

        m_bHasRevert = false;
        if (m_ItemBagGuide.NeedGuideItemBag())
        {
        }

        // The cloth group is set up before InitItemBag, which prepares the fitting and fills the
        // grids.
        m_ClothGrop.InitCurrentGroup();
        InitItemBag();

        // The multiple-use panel and both cloth-effect panels start hidden on every show.
        m_MutipleUse.gameObject.SetActive(false);
        m_ClothEffectGroupCtrl.Hide();
        m_EffectEquipDetailCtrl.Hide();

        RefreshClothEffectGroupBtnState();
    }

    public override void OnHideWnd()
    {
        // Restores the move type saved in OnShowWnd.
        m_OwnerPlayer.PlayerMoveType = m_LastPlayerMoveType;

        RoomData.HasInEquip = false;
        // If ExitItemBag did not revert the fitting, it is reverted here. It runs on the shared
        // MainCoroutine runner, so it does not depend on this window's GameObject staying active.
        if (!m_bHasRevert && null != m_OwnerPlayer)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagFitting.RevertFitting(true));
        }

        if (null != m_OwnerPlayer)
        {
            m_OwnerPlayer.ShowVehicle(true);
            m_OwnerPlayer.DestroyUIRoleCamera();
        }

        // Only removes the guide arrow if the guide is still on the dress step (see
        // HideNewGuideArrow).
        HideNewGuideArrow();

        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BagUseItem", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BagTryOnCloth", ShowNewGuideArrow);
        Messenger<ItemBagGuide.ItemBagGuideStep>.RemoveListener("ItemBagShowGuide", ShowBagGuide);

        m_EffectEquipDetailCtrl.Hide();
        // Textures loaded for badge and ring icons are released on every hide. The next show loads
        // them again through RefreshBadge and RefreshWeddingRing.
        m_ItemBagWeddingRing.ReleaseTexture();
        for (int i = 0; i < m_ItemBagBadge.Length; ++i)
        {
            ItemBagBadge badge = m_ItemBagBadge[i];
            if (null != badge)
            {
                badge.ReleaseTexture();
            }
        }
        // Cleared so the next show does not read flags left from the last one.
        m_ExData = null;
        base.OnHideWnd();
    }

    /// <summary>
    /// Try-on and try-off both only refresh the cell state of that item in the bag grid.
    /// </summary>
    public void ClothTryOn(CEquipItem clothItem)
    {
        RefreshGrid(clothItem);
    }

    public void ClothTryOff(CEquipItem clothItem)
    {
        RefreshGrid(clothItem);
    }

    /// <summary>
    /// Updates only the bag grid cell for the item, even when the storage view is active. A null
    /// item does nothing.
    /// </summary>
    public void RefreshGrid(CItemBase itemBase)
    {
        if (null != itemBase)
            m_ItemBagGrid.RefreshState(itemBase);
    }

    /// <summary>
    /// Full reset to the ALL filter, which also overwrites mCurrentFilter.
    /// </summary>
    void RefreshGrid()
    {
        ResetFilter(ItemBagFilter.ALL, true);
    }

    #region MSG
    /// <summary>
    /// The label shows the value from the message. The bind refresh handler below reads from
    /// RoleAttr instead.
    /// </summary>
    void OnRefreshPt(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshPt rp = msg as GameMsg_S2C_RefreshPt;

        m_MCoinLabel.text = rp.nPt.ToString();
    }

    /// <summary>
    /// The message body is not read here. The label takes the bound value already stored in the
    /// player's RoleAttr.
    /// </summary>
    void OnRefreshPtBind(GameMsgBase bMsg)
    {
        if (null != m_OwnerPlayer)
        {
            PlayerAttr roleAttr = m_OwnerPlayer.RoleAttr;

            if (null != roleAttr)
                m_MBindLabel.text = roleAttr.PtBind.ToString();
            else
                Debug.LogError("Refresh itemBag's bind MB failed. RoleAttr can not be null");
        }
        else
        {
            Debug.LogError("Refresh itemBag's bind MB failed. OwnPlayer can not be null");
        }

    }

    void OnRefreshMoney(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshMoney rm = msg as GameMsg_S2C_RefreshMoney;

        m_GCoinLabel.text = rm.nMoney.ToString();
    }

    /// <summary>
    /// nColumn is the same for the whole message, so each entry takes the same branch. For badge
    /// and ring columns, the full slot refresh runs once per entry. The bag page is refreshed at
    /// most once, after the loop, and only in the bag view. An empty dictionary just re-checks the
    /// cloth-effect button.
    /// </summary>
    void OnRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshItem rp = msg as GameMsg_S2C_RefreshItem;

        bool needRefreshPage = false;

        foreach (var itemKVP in rp.nDicItems)
        {
            if(rp.nColumn == (ushort)Item_Column.ItemPlayerColumn_Badge)
            {
                RefreshBadge();
            }
            else if (rp.nColumn == (ushort)Item_Column.ItemPlayerColumn_WeddingRing)
            {
                RefreshWeddingRing();
            }
            else if(rp.nColumn == (ushort)Item_Column.ItemBagColumn_Storage)
            {
                if (ItemBagCategory.Store == mCategory)
                {
                    m_StoreGrid.RefreshPage();
                }
            }
            else if(rp.nColumn == (ushort)Item_Column.ItemBagColumn_Cloth)
            {
                // For cloth entries, the dictionary key is passed as the item index so the fitting
                // can update that slot.
                m_ItemBagFitting.RefreshCloth((Item_Column)rp.nColumn, itemKVP.Key);
            }


            // The bag grid decides whether the entry touches what it shows. One true result is
            // enough to refresh the page.
            bool refreshItemBagUI = m_ItemBagGrid.CheckIsNeedRefresh((Item_Column)rp.nColumn, itemKVP.Value);
            if(refreshItemBagUI && !needRefreshPage)
            {
                needRefreshPage = true;
            }
        }

        // 满足一定条件才刷新
        if(needRefreshPage && ItemBagCategory.Bag == mCategory)
        {
            m_ItemBagGrid.RefreshPage();
        }

        RefreshClothEffectGroupBtnState();
    }

    /// <summary>
    /// Example: entries in columns cloth, cloth, badge give the distinct list [cloth, badge]. The
    /// fitting is refreshed twice, once per cloth entry, while the badge slots are rebuilt only
    /// once. The loop is bounded by m_nCount, not by the list length, and null entries are skipped.
    /// </summary>
    void OnBatchRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_BatchRefreshItem bri = (GameMsg_S2C_BatchRefreshItem)msg;

        List<ushort> listIsNeedRefresh = new List<ushort>();
        for (int i = 0; i < bri.m_nCount; i++)
        {
            RefreshItemInfo riI = bri.m_ListRefreshItemInfo[i];
            if (null != riI)
            {
                if (!listIsNeedRefresh.Contains(riI.m_nColumn))
                {
                    listIsNeedRefresh.Add(riI.m_nColumn);
                }

                if (riI.m_nColumn == (ushort)Item_Column.ItemBagColumn_Cloth)
                {
                    m_ItemBagFitting.RefreshCloth((Item_Column)riI.m_nColumn, riI.m_nIndex);
                }
            }
        }

        if (listIsNeedRefresh.Count > 0)
        {
            bool needRefreshPage = false;
            for (int i = 0; i < listIsNeedRefresh.Count; ++i)
            {
                ushort column = listIsNeedRefresh[i];
                if (column == (ushort)Item_Column.ItemPlayerColumn_Badge)
                {
                    RefreshBadge();
                }
                else if (column == (ushort)Item_Column.ItemPlayerColumn_WeddingRing)
                {
                    RefreshWeddingRing();
                }

                // The item is passed as null, so the grid decides on the column alone.
                bool refreshItemBagUI = m_ItemBagGrid.CheckIsNeedRefresh((Item_Column)column, null);
                if (refreshItemBagUI && !needRefreshPage)
                {
                    needRefreshPage = true;
                }
            }
            if (needRefreshPage && ItemBagCategory.Bag == mCategory)
            {
                m_ItemBagGrid.RefreshPage();
            }
        }

        RefreshClothEffectGroupBtnState();
    }

    /// <summary>
    /// Result 0 means success, and only the badge column is handled then, by opening the newly
    /// allowed slots. Any non-zero result shows the tip whose key the server sent in szError.
    /// </summary>
    void OnRefreshItemColumn(GameMsgBase msg)
    {
        GameMsg_S2C_ItemColumn gmsc = msg as GameMsg_S2C_ItemColumn;

        if (gmsc.nResult == 0)
        {
            // 徽章
            if (gmsc.nColumn == (ushort)Item_Column.ItemPlayerColumn_Badge)
            {
                BadgeExtended();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(gmsc.szError), null);
        }
    }
    #endregion

    /// <summary>
    /// An open slot holding a badge sends a use request for it. A closed slot at position 2, 3 or 4
    /// either asks to extend, if the player owns that position's extend item, or offers to buy that
    /// item. Closed slots at other positions do nothing.
    /// </summary>
    void OnBadgeClick(GameObject badgeObj)
    {
        ItemBagBadge badge = badgeObj.GetComponent<ItemBagBadge>();
        if (null != badge)
        {
            if (badge.IsOpen)
            {
                if (null != badge.BadgeItem)
                    RequestUseItem((Item_Column)badge.BadgeItem.m_nColumn, badge.BadgeItem.m_nIndex);
            }
            else if (badge.BadgePos >= 2 && badge.BadgePos <= 4)
            {
                if (CheckExtendItem(badge.BadgePos))
                {
                    RequestExtend(Item_Column.ItemPlayerColumn_Badge, badge.BadgePos);
                }
                else
                {
                    uint badgeItemType = GetBadgeItemType(badge.BadgePos);

                    CItemInfo itemInfo = ItemDataMgr.GetByID(badgeItemType);
                    if (null != itemInfo)
                    {
                        string tips = string.Empty;
                        // Each position has its own tip key, and all of them take the item's name
                        // as the argument.
                        if (badge.BadgePos == 2)
                        {
                            tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedJunior", new string[] { string.Empty, itemInfo.m_strName });
                        }
                        else if (badge.BadgePos == 3)
                        {
                            tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedNormal", new string[] { string.Empty, itemInfo.m_strName });
                        }
                        else if (badge.BadgePos == 4)
                        {
                            tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedSenior", new string[] { string.Empty, itemInfo.m_strName });
                        }

                        // The badge item type is passed through the tip box as the callback
                        // argument. OnGotoMallCart unboxes it.
                        TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, badgeItemType, null, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// idObj must be a boxed uint, as passed from OnBadgeClick. The cart opens with that single
    /// item type and the Other cart type.
    /// </summary>
    void OnGotoMallCart(object idObj)
    {
        uint id = (uint)idObj;
        int cartType = (int)CartControl.CartType.Other;
        List<uint> ids = new List<uint>();
        ids.Add(id);
        CartControl.CallMallCart((CartControl.CartType)cartType, ids);
    }

    private void OnDownPackageCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }

    /// <summary>
    /// Splits on item kind. Clothes toggle try-on on the model. Badges and wedding rings are sent
    /// as use requests once slot rules pass. Vehicles are refused. Items that are not equipment go
    /// through the cooldown, gene and confirm flow. Does nothing if the clicked cell holds no item.
    /// </summary>
    public void OnClickItem(ItemBag_Item bagItem)
    {
        if (null != bagItem && null != bagItem.BagUnitItem)
        {
            PlayerBase ownerPlayer = CommonLogicData.MainPlayer;

            if (ownerPlayer == null)
            {
                Debug.LogError("ItemBagControl OnItemClick, PlayerBase can not be null.");
                return;
            }

            CItemBase itemBase = bagItem.BagUnitItem;

            if (itemBase.IsEquip())
            {
                if (itemBase.IsCloth())
                {
                    // Example: clicking a cloth of type 100 sets it to 100, and clicking it again
                    // sets it to 0. This happens before the transform check, so the value changes
                    // even when try-on is refused.
                    ClothEffectChoosedItem = ClothEffectChoosedItem != bagItem.BagUnitItem.ItemInfo.m_nType ? bagItem.BagUnitItem.ItemInfo.m_nType : 0;

                    // A transformed player cannot try on clothes. TransformID is 0 when not
                    // transformed.
                    if(0 != ownerPlayer.RoleAttr.TransformID)
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
                        return;
                    }
                    // With the New package type and an item whose info is not marked new, a
                    // download prompt is shown. The try-on below still goes ahead.
                    if (Package_Type.New == CommonValue.s_PackageType && !itemBase.m_ItemInfo.m_bIsNew)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize }), OnDownPackageCallBk, null);
                    }

                    CEquipItem equipItem = (CEquipItem)itemBase;
                    // The click toggles: a cloth already on the model is taken off, otherwise it
                    // is put on. The coroutine runs on MainCoroutine.
                    if (m_ItemBagFitting.IsOnCloth(equipItem))
                    {
                        MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagFitting.TryOffCloth(equipItem));
                    }
                    else
                    {
                        MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagFitting.TryOnCloth(equipItem));
                    }
                }
                else if (itemBase.IsBadge())
                {
                    ClothEffectChoosedItem = 0;
                    // A badge can only be used if some open slot is empty. If none is, the tip
                    // depends on whether the last slot is open, which means every slot is
                    // unlocked.
                    int idleIndex = GetIdleBadgePos();

                    if (idleIndex >= 0)
                        RequestUseItem((Item_Column)itemBase.m_nColumn, itemBase.m_nIndex);
                    else
                    {
                        if (IsAllBadgeOpen())
                        {
                            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Item_Take_Off_Badge"), null);
                        }
                        else
                        {
                            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Item_Take_Off_Or_Get_New_Badge"), null);
                        }
                    }

                    RefreshGrid(itemBase);
                }
                else if (itemBase.IsWeddingRing())
                {
                    ClothEffectChoosedItem = 0;
                    // The ring needs a married couple. It is used only when the ring slot is
                    // empty; otherwise the player is told to take off the current ring.
                    if (!CoupleData.m_HasCouple || (CoupleData.m_HasCouple && !CoupleData.m_MyCoupleInfo.m_HasMarried))
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Have_Not_Wife"), null);
                    }
                    else if (m_ItemBagWeddingRing.BadgeItem == null)
                    {
                        RequestUseItem((Item_Column)itemBase.m_nColumn, itemBase.m_nIndex);
                    }
                    else
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Item_Take_Off_WeddingRing"), null);
                    }

                    RefreshGrid(itemBase);
                }
                else if (itemBase.IsVehicle())
                {
                    ClothEffectChoosedItem = 0;
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ItemBag_CannotUse"), null);
                }
            }
            else
            {
                // For items that are not equipment, an item still cooling down shows its cooldown
                // tip and stops before any use check.
                ClothEffectChoosedItem = 0;
                RefreshGrid(itemBase);
                if (bagItem.InCoolDown)
                {
                    bagItem.ShowCoolDownTips();
                    return;
                }

                // Only items marked as initiative-expandable can be used from the bag. All others
                // show the cannot-use tip.
                if (itemBase.ItemInfo.IsInitiativeExpandable())
                {
                    GeneInfo transGene = null;
                    // This loop has no break, so if several genes match, the last one wins. The
                    // experience loop below stops at the first match.
                    foreach (System.Collections.DictionaryEntry geneKVP in itemBase.ItemInfo.m_aGeneMap)
                    {
                        GeneInfo info = (GeneInfo)geneKVP.Value;
                        if (info.m_nGeneID == (uint)GeneType.GENE_TRANSFORMDATA)
                        {
                            transGene = info;
                        }
                    }

                    GeneInfo expGene = null;
                    foreach (System.Collections.DictionaryEntry geneKVP in itemBase.ItemInfo.m_aGeneMap)
                    {
                        GeneInfo info = (GeneInfo)geneKVP.Value;
                        if (info.m_nGeneID == (uint)GeneType.GENE_EXPERIENCE)//判断是不是经验物品.
                        {
                            expGene = info;
                            break;
                        }
                    }

                    // A transform gene takes priority over an experience gene. Transform items
                    // also need the transform feature switch to be on.
                    if (transGene != null)
                    {
                        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Transfrom))
                        {
                            string tips = string.Empty;

                            // Example: a player transformed to ID 5 using an item whose gene param
                            // is 7 gets the change warning naming the item. A player not
                            // transformed, or using an item for ID 5, gets the plain confirm text.
                            if (ownerPlayer.RoleAttr.TransformID != 0 && transGene.m_nParam1 != ownerPlayer.RoleAttr.TransformID)
                            {
                                tips = SystemTips.GetTipsContent("Transform_ChangeItem", new string[] { string.Empty, itemBase.ItemInfo.m_strName });
                            }
                            else
                            {
                                tips = SystemTips.GetTipsContent("ItemBag_SureUsing");
                            }

                            UseItem(tips, itemBase);
                        }
                        else
                        {
                            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_NotOpen"), null);
                        }
                    }
                    else if (expGene != null)
                    {
                        string tips = null;
                        if (ownerPlayer.RoleGene != null)
                        {
                            // If the player already has the same experience gene with a different
                            // param, the change warning is used instead of the plain confirm text.
                            foreach (KeyValuePair<ushort, GeneData> geneKVP in ownerPlayer.RoleGene.AllGene)
                            {
                                if (expGene.m_nGeneID == geneKVP.Value.nGeneID && expGene.m_nParam1 != geneKVP.Value.nParam1)
                                {
                                    tips = SystemTips.GetTipsContent("Experience_ChangeItem", new string[] { string.Empty, itemBase.ItemInfo.m_strName });
                                    break;
                                }
                            }
                        }

                        if (tips != null)
                        {
                            // tips already holds resolved text, so it is passed on as it is.
                            UseItem(tips, itemBase);
                        }
                        else
                        {
                            UseItem(SystemTips.GetTipsContent("ItemBag_SureUsing"), itemBase);
                        }
                    }
                    else
                    {
                        UseItem(SystemTips.GetTipsContent("ItemBag_SureUsing"), itemBase);
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ItemBag_CannotUse"), null);
                }
            }
        }
    }

    /// <summary>
    /// Transform-expandable items always get a single yes/no confirm. For other items, the total
    /// count of that item type decides. Example: 3 owned opens the multiple-use panel with count 3,
    /// while 1 owned, or 0, gets the yes/no confirm.
    /// </summary>
    void UseItem(string tips, CItemBase itemBase)
    {
        // 时间类型道具直接使用，不需要批量选择界面
        if (itemBase.ItemInfo.IsTransformExpandable())
        {
            TipsBoxMgr.ShowYesNoTipsBox(tips, ConfirmUseItem, itemBase);
        }
        else
        {
            PlayerBase ownerPlayer = CommonLogicData.MainPlayer;
            if (null != ownerPlayer)
            {
                uint count = ownerPlayer.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nType);
                if (count > 1)
                {
                    m_MutipleUse.gameObject.SetActive(true);
                    m_MutipleUse.InitData(tips, (int)count, itemBase);
                }
                else
                {
                    TipsBoxMgr.ShowYesNoTipsBox(tips, ConfirmUseItem, itemBase);
                }
            }
            else
            {
                Debug.LogError("ItemBagControl UseItem, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// Filter buttons apply their category with a non-violent reset, which differs from the forced
    /// resets used after view switches and capacity changes.
    /// </summary>
    void OnClickAll()
    {
        ResetFilter(ItemBagFilter.ALL, false);
    }

    void OnClickHairstyle()
    {
        ResetFilter(ItemBagFilter.HAIR, false);
    }

    void OnClickJacket()
    {
        ResetFilter(ItemBagFilter.JACKET, false);
    }

    void OnClickTrousers()
    {
        ResetFilter(ItemBagFilter.PANT, false);
    }

    void OnClickShoes()
    {
        ResetFilter(ItemBagFilter.SHOES, false);
    }

    void OnClickProps()
    {
        ResetFilter(ItemBagFilter.PROPS, false);
    }

    void OnClickBadge()
    {
        ResetFilter(ItemBagFilter.BADGE, false);
    }

    void OnClickHandWing()
    {
        ResetFilter(ItemBagFilter.HANDWING, false);
    }

    void OnClickOther()
    {
        ResetFilter(ItemBagFilter.OTHER, false);
    }

    void OnClickBadgeRing()
    {
        ResetFilter(ItemBagFilter.WEDDINGRING, false);
    }

    void OnClickVehicle()
    {
        ResetFilter(ItemBagFilter.VEHICLE, false);
    }

    /// <summary>
    /// Builds one row per cloth type. Each row holds (column, index) of the try-on item, or (equip
    /// column, cloth type) to take off a slot type allowed by InUnequipType. Unchanged rows get
    /// (-1, -1). Example: hair changed to the item at index 5 of column c gives [Hair] = {c, 5}.
    /// The request is sent only if some row changed. FittingCloths must have a key for every type
    /// below Max, or the lookup throws.
    /// </summary>
    void OnClickSave(GameObject go)
    {
        Dictionary<ItemCloth_Type, CEquipItem> fittingCloths = m_ItemBagFitting.FittingCloths;

        bool needChangeEquip = false;
        short[,] changedEquips = new short[(int)ItemCloth_Type.ItemCloth_Type_Max, 2];
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair; clothType < ItemCloth_Type.ItemCloth_Type_Max; ++clothType)
        {
            CEquipItem fittingEquip = fittingCloths[clothType];
            CEquipItem currentEquip = m_OwnerPlayer.RoleItem.GetCurrentEquip(clothType);
            if (fittingEquip != currentEquip)
            {
                if (null != fittingEquip)
                {
                    changedEquips[(int)clothType, 0] = (short)fittingEquip.m_nColumn;
                    changedEquips[(int)clothType, 1] = (short)fittingEquip.m_nIndex;

                    needChangeEquip = true;
                    continue;
                }
                else if (CommonFunc.InUnequipType(clothType))
                {
                    changedEquips[(int)clothType, 0] = (short)Item_Column.ItemPlayerColumn_Equip;
                    changedEquips[(int)clothType, 1] = (short)clothType;

                    needChangeEquip = true;
                    continue;
                }
            }

            // Reached when the slot is unchanged, or when it was emptied in a type that cannot be
            // unequipped. Both are sent as no change.
            changedEquips[(int)clothType, 0] = -1;
            changedEquips[(int)clothType, 1] = -1;
        }


        if (needChangeEquip)
        {
            RequestChangeEquip(changedEquips);
        }
    }

    void OnClickReturn()
    {
        // Runs on MainCoroutine so the exit sequence keeps going while windows are switched.
        MainCoroutine.mainCoroutine.StartCoroutine(ExitItemBag());
    }

    /// <summary>
    /// The order matters. The view is set to Bag before the grids are filled. The fitting is
    /// prepared before grid states are read. Storage capacity is set on the store grid before it is
    /// counted and refreshed. ReadyShow is set last, once everything is filled.
    /// </summary>
    void InitItemBag()
    {
        m_MCoinLabel.text = m_OwnerPlayer.RoleAttr.Pt.ToString();
        m_GCoinLabel.text = m_OwnerPlayer.RoleAttr.Money.ToString();
        m_MBindLabel.text = m_OwnerPlayer.RoleAttr.PtBind.ToString();
        mInArrange = false;

        SetCategory(ItemBagCategory.Bag);
        m_SearchUI.gameObject.SetActive(false);

        m_SaveEffect.SetActive(false);

        m_ItemBagFitting.PrepareFitting(m_OwnerPlayer, this);

        m_ItemBagGrid.SetBagItem(m_OwnerPlayer.RoleItem);
        m_StoreGrid.SetBagItem(m_OwnerPlayer.RoleItem);

        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));

        mArrangeItemList.Clear();
        m_ArrangeAni.Init();

        InitStorageCapacity();

        UpdateStorageInfo();
        RefreshGrid();

        RefreshBadge();
        RefreshWeddingRing();
        RequestCoolDownData();

        // Passes null for the first help argument and the bag description as the second.
        m_HelpCtrl.SetHelp(null, ItemBagData.mBagDescribe);

        m_TweenTips.Reset();
        m_TweenTips.Play(true);

        ReadyShow = true;
    }

    // 请求冷却数据
    private void RequestCoolDownData()
    {
        // The request is sent only until cooldown data is marked loaded. OnGetCoolDown then
        // refreshes the bag grid.
        if (!LoveDance.Client.Logic.CoolDownData.CoolDownData.IsCoolDownDataLoaded)
        {
            GameMsg_C2S_GetCoolDown msg = new GameMsg_C2S_GetCoolDown();
            NetworkMgr.SendMsg(msg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetCoolDown);
        }
    }

    /// <summary>
    /// Steps RevertFitting by hand, one step per frame. It then marks the revert as done so
    /// OnHideWnd skips it. If the room was quit while the bag was open, the room is destroyed and
    /// the player goes back to the lobby. Otherwise the server gets an out-equip message when
    /// coming from a room, and the previous window is shown. With no current scene, nothing is
    /// shown.
    /// </summary>
    private IEnumerator ExitItemBag()
    {
        IEnumerator itor = m_ItemBagFitting.RevertFitting(true);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_bHasRevert = true;

        if (null != CSceneBehaviour.Current)
        {
            RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (null != roomScene)
            {
                // The quit tip is read before DestroyRoom, so it is built from room data that
                // still exists.
                if (RoomData.HasQuit)
                {
                    BackToWorldData dataBTW = new BackToWorldData();
                    dataBTW.m_strTips = RoomData.QuitTips();

                    RoomData.DestroyRoom();

                    itor = MainLogic.BackToWorld(UIFlag.UI_Lobby, dataBTW);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    if (m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom)
                    {
                        GameMsg_C2S_OutEquip outEquipMsg = new GameMsg_C2S_OutEquip();
                        outEquipMsg.m_nRoomType = (byte)RoomData.RoomType;
                        NetworkMgr.SendMsg(outEquipMsg);
                    }

                    UIMgr.ShowUISync(m_FromWhere, null, UIID);
                }
            }
            else
            {
                UIMgr.ShowUISync(m_FromWhere, null, UIID);
            }
        }
    }

    /// <summary>
    /// Slots below BadgeGridNum are opened and filled from the badge column at the same index, and
    /// the rest are closed. The cast assumes every filled badge position holds a CEquipItem.
    /// </summary>
    void RefreshBadge()
    {
        for (ushort i = 0; i < m_ItemBagBadge.Length; ++i)
        {
            if (i < m_OwnerPlayer.RoleAttr.BadgeGridNum)
            {
                m_ItemBagBadge[i].SetAsOpen(true, i);

                CEquipItem equip = (CEquipItem)m_OwnerPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_Badge, i);
                m_ItemBagBadge[i].InitBadge(equip);
            }
            else
            {
                m_ItemBagBadge[i].SetAsOpen(false, i);
            }
        }

        RefreshBadgeCount();
    }

    /// <summary>
    /// Counts filled badge entries and shows them against the open slot count. Example: 2 badges
    /// with 4 open slots gives the arguments "2" and "4". A missing player, item store or
    /// attributes logs an error and leaves that number at 0.
    /// </summary>
    void RefreshBadgeCount()
    {
        int equipCount = 0;
        byte badgeGridNum = 0;

        if (null != m_OwnerPlayer)
        {
            PlayerItem roleItem = m_OwnerPlayer.RoleItem;
            if (null != roleItem)
            {
                List<CItemBase> badgeList = roleItem.GetItemList(Item_Column.ItemPlayerColumn_Badge);
                if (null != badgeList)
                {
                    for (int i = 0; i < badgeList.Count; i++)
                    {
                        if (null != badgeList[i])
                        {
                            equipCount++;
                        }
                    }
                }
                else
                {
                    Debug.LogError("ItemBagControl.RefreshBadgeCount.badgeList can not be null");
                }
            }
            else
            {
                Debug.LogError("ItemBagControl.RefreshBadgeCount.roleItem can not be null");
            }

            PlayerAttr playerAttr = m_OwnerPlayer.RoleAttr;
            if (null != playerAttr)
            {
                badgeGridNum = playerAttr.BadgeGridNum;
            }
            else
            {
                Debug.LogError("ItemBagControl.RefreshBadgeCount.playerAttr can not be null");
            }
        }
        else
        {
            Debug.LogError("ItemBagControl.RefreshBadgeCount,m_OwnerPlayer can not be null");
        }

        m_LblBadgeCount.text = SystemTips.GetTipsContent("ItemBag_BadgeCount", new string[] { string.Empty, equipCount.ToString(), badgeGridNum.ToString() });
    }

    /// <summary>
    /// Opens only the slots newly allowed by BadgeGridNum. Unlike RefreshBadge, it does not reload
    /// the items in slots that were already open.
    /// </summary>
    void BadgeExtended()
    {
        for (ushort i = 0; i < m_ItemBagBadge.Length; ++i)
        {
            if (i < m_OwnerPlayer.RoleAttr.BadgeGridNum && !m_ItemBagBadge[i].IsOpen)
            {
                m_ItemBagBadge[i].SetAsOpen(true, i);
            }
        }

        RefreshBadgeCount();
    }

    /// <summary>
    /// Returns the index of the first open slot with no badge, or -1 when every open slot is filled
    /// or none is open.
    /// </summary>
    int GetIdleBadgePos()
    {
        for (int i = 0; i < m_ItemBagBadge.Length; ++i)
        {
            if (m_ItemBagBadge[i].IsOpen && m_ItemBagBadge[i].BadgeItem == null)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Relies on slots opening in order, so an open last slot means all slots are open.
    /// </summary>
    bool IsAllBadgeOpen()
    {
        if (m_ItemBagBadge[m_ItemBagBadge.Length - 1].IsOpen)
            return true;

        return false;
    }

    /// <summary>
    /// Positions 2, 3 and 4 each need one fixed item type, the same mapping as GetBadgeItemType. It
    /// returns true only if the player owns that item. Any other position gives type 0 and returns
    /// false.
    /// </summary>
    bool CheckExtendItem(ushort badgePos)
    {
        uint itemType = 0;

        switch (badgePos)
        {
            case 2:
                itemType = 31000;
                break;
            case 3:
                itemType = 31001;
                break;
            case 4:
                itemType = 31002;
                break;
            default:
                break;
        }

        if (itemType > 0)
        {
            CItemBase itemBase = m_OwnerPlayer.RoleItem.GetItemByType(itemType);
            if (null != itemBase)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gives the item type needed to open positions 2 to 4, and 0 for any other position. This
    /// switch must stay in step with CheckExtendItem.
    /// </summary>
    uint GetBadgeItemType(ushort badgePos)
    {
        uint itemType = 0;

        switch (badgePos)
        {
            case 2:
                itemType = 31000;
                break;
            case 3:
                itemType = 31001;
                break;
            case 4:
                itemType = 31002;
                break;
            default:
                break;
        }

        return itemType;
    }

    /// <summary>
    /// param is the CItemBase passed to the yes/no tip box by UseItem.
    /// </summary>
    void ConfirmUseItem(object param)
    {
        CItemBase itemBase = (CItemBase)param;

        RequestUseItem((Item_Column)itemBase.m_nColumn, itemBase.m_nIndex);
    }

    /// <summary>
    /// Only the badge column can be extended this way. Input stays blocked until the ItemColumn
    /// reply, handled by OnRefreshItemColumn.
    /// </summary>
    void RequestExtend(Item_Column itemColumn, ushort itemGrid)
    {
        if (itemColumn == Item_Column.ItemPlayerColumn_Badge)
        {
            GameMsg_C2S_ItemColumn extendMsg = new GameMsg_C2S_ItemColumn();
            extendMsg.nColumn = (ushort)itemColumn;
            extendMsg.nAddIndex = itemGrid;

            NetworkMgr.SendMsg(extendMsg);

            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_ItemColumn);
        }
    }

    void RequestUseItem(Item_Column itemColumn, ushort itemGrid)
    {
        // The range check depends on the enum order: any column from cloth up to badge, or the
        // wedding-ring column, is accepted. Other columns send nothing.
        if (itemColumn >= Item_Column.ItemBagColumn_Cloth && itemColumn <= Item_Column.ItemPlayerColumn_Badge
            || itemColumn == Item_Column.ItemPlayerColumn_WeddingRing)
        {
            GameMsg_C2S_UseItem useItem = new GameMsg_C2S_UseItem();
            useItem.nColumn = (ushort)itemColumn;
            useItem.nIndex = itemGrid;

            NetworkMgr.SendMsg(useItem);
            // Input waits for either a use failure or the item refresh that follows a successful
            // use.
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed, GameMsgType.MSG_S2C_RefreshItem);
        }
    }

    void RequestChangeEquip(short[,] arChangeEquip)
    {
        GameMsg_C2S_ChangeEquip changeEquip = new GameMsg_C2S_ChangeEquip();
        changeEquip.itemList = arChangeEquip;

        NetworkMgr.SendMsg(changeEquip);
        // The wait ends on the item refresh after success, or on the change failure handled by
        // OnChangeEquipItemFail.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RefreshItem, GameMsgType.MSG_S2C_ChangeEquipItemFail);
    }

    /// <summary>
    /// Uses the same change test as OnClickSave but stops at the first difference. It returns false
    /// when the fitting is invalid, when there is no main player, or while transformed.
    /// </summary>
    bool CheckNeedChangeEquip()
    {
        if (!m_ItemBagFitting.IsValid())
            return false;

        PlayerBase ownerPlayer = CommonLogicData.MainPlayer;
        if (ownerPlayer == null)
        {
            Debug.LogError("ItemBagControl CheckNeedChangeEquip, PlayerBase can not be null.");
            return false;
        }

        if (ownerPlayer.RoleAttr.TransformID != 0)
        {
            // 变身状态只允许试穿换装
            return false;
        }

        bool isNeedChange = false;
        Dictionary<ItemCloth_Type, CEquipItem> fittingCloths = m_ItemBagFitting.FittingCloths;
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair; clothType < ItemCloth_Type.ItemCloth_Type_Max; ++clothType)
        {
            CEquipItem fittingEquip = fittingCloths[clothType];
            CEquipItem currentEquip = m_OwnerPlayer.RoleItem.GetCurrentEquip(clothType);
            if (fittingEquip != currentEquip)
            {
                if (null != fittingEquip)
                {
                    isNeedChange = true;
                    break;
                }
                else if (CommonFunc.InUnequipType(clothType))
                {
                    isNeedChange = true;
                    break;
                }
            }
        }

        return isNeedChange;
    }

    void Update()
    {
        // The half-second check runs only while the fitting is valid. Time spent with an invalid
        // fitting is not counted.
        if (m_ItemBagFitting.IsValid())
        {
            m_fIntervalSaveEffect += Time.deltaTime;

            if (m_fIntervalSaveEffect >= 0.5f)
            {
                bool isNeedChange = CheckNeedChangeEquip();

                m_SaveEffect.SetActive(isNeedChange);

                m_fIntervalSaveEffect = 0;
            }
        }

        m_FilterDirectionCtrl.Refresh();

        // Example: a press at t=10 with the default 0.7 starts arranging on the first frame after
        // t=10.7. A release or a drag before then cancels it. Once InArrange is true, a press
        // still held causes no second trigger.
        if(mInPressItem)
        {
            if(mPressTime < Time.time && !InArrange)
            {
                if (ItemBagGuide.ItemBagGuideStep.BagStartLongPress == BagGuide.mCurStep || ItemBagGuide.ItemBagGuideStep.StorageStartLongPress == BagGuide.mCurStep)
                {
                    BagGuide.OnGuideContinue();
                }

                InArrange = true;
            }
        }
    }

    /// <summary>
    /// Looks up the failed item at the column and index the server reported, then takes it off the
    /// model.
    /// </summary>
    void OnChangeEquipItemFail(GameMsgBase msg)
    {
        GameMSG_S2C_ChangeEquipItemFail fail = (GameMSG_S2C_ChangeEquipItemFail)msg;

        CItemBase clothItem = m_OwnerPlayer.RoleItem.GetItemByPos((Item_Column)fail.m_nColumn, fail.m_nIndex);

        MainCoroutine.mainCoroutine.StartCoroutine(ProcessTryOffClothWhenEquipFail(clothItem, (Item_Column)fail.m_nColumn));
    }

    /// <summary>
    /// Acts only on a cloth that is still on the model. ForceTryOffCloth is stepped one step per
    /// frame, and the bag page is refreshed afterwards if the grid needs it.
    /// </summary>
    IEnumerator ProcessTryOffClothWhenEquipFail(CItemBase itemBase, Item_Column column)
    {
        if (null != itemBase && itemBase.IsEquip() && itemBase.IsCloth())
        {
            CEquipItem clothItem = (CEquipItem)itemBase;
            if (m_ItemBagFitting.IsOnCloth(clothItem))
            {
                IEnumerator itor = m_ItemBagFitting.ForceTryOffCloth(clothItem);

                while (itor.MoveNext())
                {
                    yield return null;
                }

                if(m_ItemBagGrid.CheckIsNeedRefresh(column, itemBase))
                {
                    m_ItemBagGrid.RefreshPage();
                }
            }
        }
    }

    /// <summary>
    /// Only the bag view shows transform cards, so the storage view is not refreshed here.
    /// </summary>
    void OnRefreshTransformID(GameMsgBase msg)
    {
        //重新刷新一次item状态（主要是刷新变身卡）.
        if (ItemBagCategory.Bag == mCategory)
        {
            m_ItemBagGrid.RefreshCurFilterType();
        }
    }

    void OnGetCoolDown(GameMsgBase msg)
    {
        if (ItemBagCategory.Bag == mCategory)
        {
            m_ItemBagGrid.RefreshCurFilterType();
        }
    }

    /// <summary>
    /// Unlike OnGetCoolDown, this refreshes the bag grid whatever the active view is.
    /// </summary>
    void OnUpdateCoolDown(GameMsgBase msg)
    {
        m_ItemBagGrid.RefreshCurFilterType();
    }

    void ShowNewGuideArrow()
    {
        // Guide quest states below 4 point at the cloth dock from top to bottom, but only after a
        // cloth has been tried on. State 4 points at the close dock from left to right. A blocking
        // guide also gets the dock's screen rectangle from m_SecondCamera.
        if (NewGuideData.m_GuideQuestState < 4)//换装任务
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress
                && NewGuideData.m_IsTryOnCloth == true)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 arrowTL = m_SecondCamera.WorldToScreenPoint(m_NewGuideColthDockTL.position);
                    Vector3 arrowBR = m_SecondCamera.WorldToScreenPoint(m_NewGuideColthDockBR.position);
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideColthDock, GuideArrow.GuideArrowDir.T2B, arrowTL, arrowBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideColthDock, GuideArrow.GuideArrowDir.T2B);
                }
            }
        }
        else if (NewGuideData.m_GuideQuestState == 4)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 arrowTL = m_SecondCamera.WorldToScreenPoint(m_NewGuideCloseDockTL.position);
                    Vector3 arrowBR = m_SecondCamera.WorldToScreenPoint(m_NewGuideCloseDockBR.position);

                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrow.GuideArrowDir.L2R, arrowTL, arrowBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrow.GuideArrowDir.L2R);
                }
            }
        }
    }
    /// <summary>
    /// Covers states up to 4 on the dress step, which are the same cases in which ShowNewGuideArrow
    /// can attach an arrow.
    /// </summary>
    void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState <= 4
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    /// <summary>
    /// The ring slot is always open at position 0 and is filled from position 0 of the wedding-ring
    /// column.
    /// </summary>
    void RefreshWeddingRing()
    {
        m_ItemBagWeddingRing.SetAsOpen(true, 0);

        CEquipItem equip = (CEquipItem)m_OwnerPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0);
        m_ItemBagWeddingRing.InitBadge(equip);
    }

    void OnClickClothEffect()
    {
        if (null != m_ClothEffectGroupCtrl)
        {
            m_ClothEffectGroupCtrl.Show();
        }
    }

    void RefreshClothEffectGroupBtnState()
    {
        m_BtnClothEffect.gameObject.SetActive(ShowBtnClothEffectGroup());
    }

    /// <summary>
    /// 是否展示套装特效按钮
    /// </summary>
    bool ShowBtnClothEffectGroup()
    {
        // True only when three things hold: the cloth-effect feature switch is on, at least one
        // equipped cloth has a non-zero effect id, and those ids parse into at least one effect
        // group. Example: switch on but no effect ids gives false.
        bool ret = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect);

        bool inOpen = false;
        List<uint> listEffectId = new List<uint>();

        PlayerBase ownerPlayer = CommonLogicData.MainPlayer;
        if (null != ownerPlayer)
        {
            for (ItemCloth_Type i = ItemCloth_Type.ItemCloth_Type_Hair; i < ItemCloth_Type.ItemCloth_Type_Max; ++i)
            {
                CEquipItem ci = ownerPlayer.RoleItem.GetCurrentEquip(i);
                if (null != ci && 0 != ci.m_EffectId)
                {
                    listEffectId.Add(ci.m_EffectId);
                }
            }
        }
        else
        {
            Debug.LogError("ItemBagControl ShowBtnClothEffectGroup, PlayerBase can not be null.");
        }

        if (listEffectId.Count > 0)
        {
            List<ClothEffect_GroupUIInfo> listClothEffectGroup = ClothEffectData.ParseClothEffectInfo(listEffectId);
            inOpen = listClothEffectGroup.Count > 0;
        }

        ret &= inOpen;

        return ret;
    }

    /// <summary>
    /// 更新背包容量信息
    /// </summary>
    private void UpdateStorageInfo()
    {
        // Counts storage entries that are non-null and have ItemInfo. Entries without ItemInfo are
        // slots that hold no item (see OnClickStoreItem). The count is kept for capacity checks
        // and shown as current/max, for example 12/40.
        int curCapacity = 0;
        int maxCapacity = 0;

        if (null != CommonLogicData.MainPlayer)
        {
            MainPlayerItem mainPlayerItem = CommonLogicData.MainPlayer.RoleItem as MainPlayerItem;
            if (null != mainPlayerItem)
            {
                List<CItemBase> storageItemList = mainPlayerItem.GetItemList(Item_Column.ItemBagColumn_Storage);
                for (int i = 0; i < storageItemList.Count; ++i)
                {
                    if (null != storageItemList[i] && null != storageItemList[i].ItemInfo)
                    {
                        curCapacity += 1;
                    }
                }

                maxCapacity = ItemBagData.m_StorageCapacity;
            }
        }

        mStorageUseCount = curCapacity;
        m_LabelStoreCount.text = string.Format("{0}/{1}", curCapacity, maxCapacity);
    }

    void SetSecondUIState(ItemBagCategory category, bool inArrange)
    {
        // Storage content follows the category only. Bag item content is shown only in the bag
        // view outside arranging.
        bool bIsBagState = category == ItemBagCategory.Bag;

        m_StoargeContent.SetActive(!bIsBagState);
        if (inArrange && bIsBagState)
        {
            bIsBagState = false;
        }

        for (int i = 0; i < m_ItemContentArray.Length; ++i)
        {
            m_ItemContentArray[i].SetActive(bIsBagState);
        }

        // Reads the field, not the parameter. Both callers pass the current arrange state, so the
        // two agree.
        m_ArrangeContent.SetActive(mInArrange);

        // The view switch and return buttons are disabled while arranging, so the view cannot
        // change until the session ends.
        m_BtnSwitch.isEnabled = !inArrange;

        for (int i = 0; i < m_SwitchLabels.Length; ++i)
        {
            m_SwitchLabels[i].effectStyle = inArrange ? UILabel.Effect.None : UILabel.Effect.Outline;
        }

        m_BtnReturn.SetActive(!inArrange);
    }

    /// <summary>
    /// Saves the filter first so RefreshCurrentGrid can apply it again, then sends it to the grid
    /// of the active view.
    /// </summary>
    void ResetFilter(ItemBagFilter filter, bool bViolent)
    {
        mCurrentFilter = filter;

        if (ItemBagCategory.Bag == mCategory)
        {
            m_ItemBagGrid.ResetFilter(filter, bViolent);
        }
        else
        {
            m_StoreGrid.RefreshGrid(filter, bViolent);
        }
    }

    /// <summary>
    /// Changes which zones are visible but does not reload grid contents. Callers follow it with
    /// RefreshGrid.
    /// </summary>
    void SetCategory(ItemBagCategory category)
    {
        mCategory = category;
        for (int i = 0; i < m_ArrayZones.Length; ++i)
        {
            m_ArrayZones[i].Show(category);
        }

        SetSecondUIState(category, InArrange);
    }

    void RefershGridState()
    {
        if (ItemBagCategory.Bag == mCategory)
        {
            m_ItemBagGrid.RefreshState();
        }
        else
        {
            m_StoreGrid.RefreshState();
        }
    }

    /// <summary>
    /// Occupied storage slots as of the last UpdateStorageInfo. MoveItemToStorage and the
    /// move-failure tip read it.
    /// </summary>
    private int mStorageUseCount = 0;

    /// <summary>
    /// The text starts with a general failure tip, then adds the tip for ItemError_ followed by the
    /// code. For code 55, the currency name used for capacity purchases is passed as the argument.
    /// </summary>
    private void OnAddStorageFail(GameMsgBase msg)
    {
        LoveDance.Client.Network.Item.GameMsg_S2C_AddStorageFail addStorageFail = msg as LoveDance.Client.Network.Item.GameMsg_S2C_AddStorageFail;

        if (null != addStorageFail)
        {
            string tipsContent = SystemTips.GetTipsContent("Itembag_OnAddStorageFail");
            if (addStorageFail.m_ErrorCode == 55)//金币不足需要跳转
            {
                string moneyTypeName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType));
                tipsContent += SystemTips.GetTipsContent("ItemError_" + addStorageFail.m_ErrorCode, new string[] { string.Empty, moneyTypeName });
            }
            else
            {
                tipsContent += SystemTips.GetTipsContent("ItemError_" + addStorageFail.m_ErrorCode);
            }

            TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
        }
    }

    /// <summary>
    /// The store grid is resized to the new capacity before counting. It is then reloaded with the
    /// current filter, forced.
    /// </summary>
    private void OnAddStorageSuccess(GameMsgBase msg)
    {
        string tipsContent = SystemTips.GetTipsContent("ItemBag_AddStorageCapacitySuc");

        DynamicPrefabMgr.Instance.ToastTips.ShowToast(tipsContent);

        mAddStorageCapacity = true;
        // 刷新存储容量
        InitStorageCapacity();

        UpdateStorageInfo();

        RefreshCurrentGrid();
    }

    /// <summary>
    /// For code 10 in the bag view, the tip names the free storage slots. Example: capacity 40 and
    /// 38 used gives 2. Other codes use the tip for ItemError_ followed by the code.
    /// </summary>
    private void OnMoveItemFail(GameMsgBase msg)
    {
        LoveDance.Client.Network.Item.GameMsg_S2C_MoveItemFail moveItemFail = msg as LoveDance.Client.Network.Item.GameMsg_S2C_MoveItemFail;

        if (null != moveItemFail)
        {
            string tipsContent = SystemTips.GetTipsContent("Itembag_OnMoveItemFail");
            if (moveItemFail.m_ErrorCode == 10 && mCategory == ItemBagCategory.Bag)
            {
                int dstCount = ItemBagData.m_StorageCapacity - mStorageUseCount;
                tipsContent += GetNoEnouthStorageCapacityTips(dstCount);
            }
            else
            {
                tipsContent += SystemTips.GetTipsContent("ItemError_" + moveItemFail.m_ErrorCode.ToString());
            }

            TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
        }
    }

    /// <summary>
    /// Negative counts are clamped to 0. Example: -3 is shown as 0.
    /// </summary>
    string GetNoEnouthStorageCapacityTips(int count)
    {
        if (count < 0)
            count = 0;

        string tip = SystemTips.GetTipsContent("ItemBag_NoEnouthStorageCapacity", new string[] { string.Empty, count.ToString() });

        return tip;
    }

    /// <summary>
    /// Ends the session and clears the pending list. It then stores the returned destinations and
    /// counts storage again before refreshing the page. The tip key is chosen by the source view:
    /// moves from the bag went to storage, and moves from storage went to the bag. The arrange
    /// effect is updated even when the message cast fails.
    /// </summary>
    private void OnMoveItemSuccess(GameMsgBase msg)
    {
        LoveDance.Client.Network.Item.GameMsg_S2C_MoveItemSuccess moveItemSuccess = msg as LoveDance.Client.Network.Item.GameMsg_S2C_MoveItemSuccess;
        if (null != moveItemSuccess)
        {
            InArrange = false;
            mArrangeItemList.Clear();

            mListDestInfo.AddRange(moveItemSuccess.mListMoveItemDestInfo);

            // 记录刷新之前位置用来判断是否刷新
            mDestCategory = mCategory;

            UpdateStorageInfo();

            RefreshCurrentPage();

            string tipsKey = "Itembag_MoveItemSuccessToBag";
            if (mCategory == ItemBagCategory.Bag)
            {
                tipsKey = "Itembag_MoveItemSuccessToStorage";
            }
            string content = SystemTips.GetTipsContent(tipsKey, new string[] { string.Empty, moveItemSuccess.mListMoveItemDestInfo.Count.ToString() });
            // 弹提示
            DynamicPrefabMgr.Instance.ToastTips.ShowToast(content);
        }

        ShowArrangeEffect();
    }

    /// <summary>
    /// Only opens the search UI. OnSearch is called back through the handler set in Start.
    /// </summary>
    void OnClickSearch()
    {
        m_SearchUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switching views always resets the filter to ALL with a forced reload. It moves the guide
    /// forward when the guide is waiting for this switch.
    /// </summary>
    void OnClickSwitch()
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            SetCategory(ItemBagCategory.Store);
        }
        else
        {
            SetCategory(ItemBagCategory.Bag);
        }
        RefreshGrid();

        if (ItemBagGuide.ItemBagGuideStep.SwitchToStorage == BagGuide.mCurStep || ItemBagGuide.ItemBagGuideStep.SwitchToBag == BagGuide.mCurStep)
        {
            BagGuide.OnGuideContinue();
        }
    }

    void OnClickHelp()
    {
        m_HelpCtrl.Show();
    }

    void OnClickArrangeFinish()
    {
        // Starts the coroutine before resetting the animation. The coroutine runs up to its first
        // yield, and for a non-empty list without worn items it sends the message right away.
        RequestMoveItem();
        m_ArrangeAni.Init();

        if (ItemBagGuide.ItemBagGuideStep.BagArrangeFinish == BagGuide.mCurStep || ItemBagGuide.ItemBagGuideStep.StorageArrangeFinish == BagGuide.mCurStep)
        {
            BagGuide.OnGuideContinue();
        }
    }

    /// <summary>
    /// Uses this component's own coroutine runner, unlike the fitting coroutines that run on
    /// MainCoroutine.
    /// </summary>
    void RequestMoveItem()
    {
        StartCoroutine(RequestMoveItemCoroutine());
    }

    /// <summary>
    /// With nothing pending, the session just ends. In the bag view, every pending item currently
    /// on the model is replaced or taken off on the model first, shown behind a loading screen. All
    /// pending items are then sent as column/index pairs in list order, and input waits for success
    /// or failure.
    /// </summary>
    private IEnumerator RequestMoveItemCoroutine()
    {
        // 未改变，退出
        if (mArrangeItemList.Count > 0)
        {
            bool needRevert = false;
            if (mCategory == ItemBagCategory.Bag && null != m_OwnerPlayer && null != m_OwnerPlayer.RoleItem)
            {
                needRevert = true;
            }

            List<CEquipItem> equipItemList = new List<CEquipItem>();
            List<CEquipItem> offEquipItemList = new List<CEquipItem>();

            GameMsg_C2S_MoveItem msg = new GameMsg_C2S_MoveItem();
            for (int i = 0; i < mArrangeItemList.Count; ++i)
            {
                MoveItemInfo itemInfo = new MoveItemInfo();
                itemInfo.mColumn = mArrangeItemList[i].m_nColumn;
                itemInfo.mIndex = mArrangeItemList[i].m_nIndex;

                if (needRevert)
                {
                    // 更换穿戴

                    // 获取物品
                    CItemBase itemBase = m_OwnerPlayer.RoleItem.GetItemByPos((Item_Column)itemInfo.mColumn, itemInfo.mIndex);
                    // For each worn item, the replacement comes from the item
                    // RoleItem.GetRelatedEquip returns. A suit falls back to body and leg, and
                    // body or leg falls back to a suit first. Only slot types allowed by
                    // InUnequipType are taken off when no replacement exists.
                    CEquipItem equipItem = itemBase as CEquipItem;
                    if (null != equipItem && m_ItemBagFitting.IsOnCloth(equipItem))
                    {
                        ItemCloth_Type clothType = (ItemCloth_Type)equipItem.GetClothPos();
                        if (!CommonFunc.InUnequipType(clothType))
                        {
                            if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
                            {
                                CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                if (null != newEquip)
                                {
                                    equipItemList.Add(newEquip);
                                }
                                else
                                {
                                    CEquipItem coat = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
                                    if (null != coat)
                                    {
                                        equipItemList.Add(coat);
                                    }
                                    CEquipItem leg = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
                                    if (null != leg)
                                    {
                                        equipItemList.Add(leg);
                                    }
                                }
                            }
                            else if (clothType == ItemCloth_Type.ItemCloth_Type_Body || clothType == ItemCloth_Type.ItemCloth_Type_Leg)
                            {
                                CEquipItem suit = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Suit);
                                if (null != suit)
                                {
                                    equipItemList.Add(suit);
                                }
                                else
                                {
                                    CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                    if (null != newEquip)
                                    {
                                        equipItemList.Add(newEquip);
                                    }
                                }
                            }
                            else
                            {
                                CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                if (null != newEquip)
                                {
                                    equipItemList.Add(newEquip);
                                }
                            }
                        }
                        else
                        {
                            CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                            if (null != newEquip)
                            {
                                equipItemList.Add(newEquip);
                            }
                            else
                            {
                                offEquipItemList.Add(equipItem);
                            }
                        }
                    }
                }

                msg.mListMoveItemInfo.Add(itemInfo);
            }

            // Every try-on runs before any try-off, and each coroutine is stepped one step per
            // frame until done.
            if (needRevert)
            {
                LoadingControl.ShowLoading(true);

                IEnumerator itor = null;
                for (int i = 0; i < equipItemList.Count; ++i)
                {
                    itor = m_ItemBagFitting.TryOnCloth(equipItemList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                for (int i = 0; i < offEquipItemList.Count; ++i)
                {
                    itor = m_ItemBagFitting.TryOffCloth(offEquipItemList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                LoadingControl.ShowLoading(false);
            }

            NetworkMgr.SendMsg(msg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MoveItemSuccess, GameMsgType.MSG_S2C_MoveItemFail);
        }
        else
        {
            InArrange = false;
            mArrangeItemList.Clear();
        }
    }

    /// <summary>
    /// Removes one entry for the item, if present, and then updates the arrange effect for the
    /// remaining count.
    /// </summary>
    public void OnCancelArrange(CItemBase itemBase)
    {
        if (null != itemBase)
        {
            if (mArrangeItemList.Contains(itemBase))
            {
                mArrangeItemList.Remove(itemBase);
            }
        }
        ShowArrangeEffect();
    }

    /// <summary>
    /// Inspector-set group of objects that belong to one view category.
    /// </summary>
    [System.Serializable]
    private class ZoneArea
    {
        [SerializeField]
        private GameObject[] m_ArrayContents;
        [SerializeField]
        private ItemBagCategory m_Category;

        public void Show(ItemBagCategory category)
        {
            bool show = category == m_Category;
            for (int i = 0; i < m_ArrayContents.Length; ++i)
            {
                m_ArrayContents[i].SetActive(show);
            }
        }
    }
    /// <summary>
    /// A cell with no item is a locked slot and offers to buy more capacity at the configured cost.
    /// An item with no ItemInfo is an empty slot and gets a tip. A real item only shows a toast.
    /// </summary>
    public void OnClickStoreItem(ItemBagStoreItem storeItem)
    {
        if (storeItem.ItemBase == null)
        {
            string moneyType = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType));
            string moneyValue = ItemBagData.mAddStorageCapacityCurrencyValue.ToString();

            string tipsContent = SystemTips.GetTipsContent("ItemBag_AddStorageCapacityCost", new string[] { string.Empty, moneyValue, moneyType });
            TipsBoxMgr.ShowYesNoTipsBox(tipsContent, RequestAddStorage);
        }
        else if (storeItem.ItemBase.ItemInfo == null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ItemBag_NoUseStorage"), null);
        }
        else
        {
            DynamicPrefabMgr.Instance.ToastTips.ShowToast(SystemTips.GetTipsContent("ItemBag_StorageItemClickTips"));
        }
    }

    private void RequestAddStorage()
    {
        // Checks the money locally before sending. No reply wait is started here; the add-storage
        // success or failure handlers respond to the result. If the money is too low, the player
        // is offered a recharge.
        if (CheckEnoughMoney((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType, ItemBagData.mAddStorageCapacityCurrencyValue))
        {
            // 充足
            GameMsg_C2S_AddStorageCapacity addCapacity = new GameMsg_C2S_AddStorageCapacity();
            NetworkMgr.SendMsg(addCapacity);
        }
        else
        {
            // 不充足
            string moneyType = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType));
            string tipsContent = SystemTips.GetTipsContent("ItemBag_AddStorageCapacityNoEnoughMoney", new string[] { string.Empty, moneyType });
            TipsBoxMgr.ShowYesNoTipsBox(tipsContent, Recharge);
        }
    }

    void Recharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// Only gold coins, MB and bound MB are checked, and any other currency gives false. Example:
    /// Pt 50 against a cost of 100 in MB gives false.
    /// </summary>
    bool CheckEnoughMoney(Money_Type moneyType, int value)
    {
        bool isEnough = false;
        PlayerAttr playerAttr = CommonLogicData.MainPlayer.RoleAttr;
        if (null != playerAttr)
        {
            if (moneyType == Money_Type.GoldCoin)
            {
                isEnough = playerAttr.Money >= value;
            }
            else if (moneyType == Money_Type.MB)
            {
                isEnough = playerAttr.Pt >= value;
            }
            else if (moneyType == Money_Type.MBbind)
            {
                isEnough = playerAttr.PtBind >= value;
            }
        }
        return isEnough;
    }

    /// <summary>
    /// On press, the long-press deadline is set to now plus mEnterLongPressTime. On release, both
    /// the flag and the deadline are reset.
    /// </summary>
    public void OnPressItem(bool press)
    {
        mInPressItem = press;
        if (press)
        {
            mPressTime = Time.time + mEnterLongPressTime;
        }
        else
        {
            mPressTime = 0;
        }
    }

    /// <summary>
    /// Clears only the flag. Update checks it first, so a dragged press never starts an arrange
    /// session.
    /// </summary>
    public void OnDrag()
    {
        mInPressItem = false;
    }

    public void MoveItemToStorage(CItemBase itemBase, Transform trans)
    {
        // Pending moves count as already using storage. Example: capacity 40, 38 used and 2
        // pending leaves 0, so the tip shows 0 and the item is not added.
        int storageNum = mStorageUseCount + mArrangeItemList.Count;
        int max = ItemBagData.m_StorageCapacity;
        if (max - storageNum <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(GetNoEnouthStorageCapacityTips(max - storageNum), null);
        }
        else
        {
            OnMoveItem(itemBase, true, trans);
            RefershGridState();
        }
    }

    /// <summary>
    /// Moving to the bag has no capacity check and no fly animation.
    /// </summary>
    public void MoveItemToBag(CItemBase itemBase)
    {
        OnMoveItem(itemBase);
        RefershGridState();
    }

    /// <summary>
    /// With showAni, trans must be given, because its position is where the icon animation starts.
    /// A null item is ignored, but the arrange effect is still updated.
    /// </summary>
    void OnMoveItem(CItemBase itemBase, bool showAni = false, Transform trans = null)
    {
        if (null != itemBase)
        {
            mArrangeItemList.Add(itemBase);

            if (showAni)
            {
                Vector3 pos = m_MainCamera.WorldToScreenPoint(trans.position);
                m_ArrangeAni.Show(pos, itemBase.ItemInfo.m_strIcon);
            }

            if (ItemBagGuide.ItemBagGuideStep.MoveItemToBag == BagGuide.mCurStep || ItemBagGuide.ItemBagGuideStep.MoveItemToStorage == BagGuide.mCurStep)
            {
                BagGuide.OnGuideContinue();
            }
        }
        ShowArrangeEffect();
    }

    /// <summary>
    /// True while the item is in the pending list, which means its move can still be cancelled.
    /// </summary>
    public bool CanRevoke(CItemBase itembase)
    {
        if (mArrangeItemList.Contains(itembase))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example: after a move succeeds in the bag view, NeedArrange(Store) is true and
    /// NeedArrange(Bag) is false, until ClearDestInfo empties the list.
    /// </summary>
    public bool NeedArrange(ItemBagCategory category)
    {
        bool bNeed = mListDestInfo.Count > 0;
        // 判断是否自己主动去刷新
        if (category == mDestCategory)
        {
            bNeed = false;
        }
        return bNeed;
    }

    /// <summary>
    /// One-time read: returns whether capacity was added since the last call, then resets the flag.
    /// </summary>
    public bool AddStorageCapacity()
    {
        bool bRet = mAddStorageCapacity;
        mAddStorageCapacity = false;
        return bRet;
    }

    public void ClearDestInfo()
    {
        mListDestInfo.Clear();
    }

    void InitStorageCapacity()
    {
        int storageCapacity = ItemBagData.m_StorageCapacity;
        m_StoreGrid.SetTotalCount(storageCapacity);
    }

    /// <summary>
    /// Reloads the active grid with the last saved filter, forced.
    /// </summary>
    void RefreshCurrentGrid()
    {
        ResetFilter(mCurrentFilter, true);
    }

    void RefreshCurrentPage()
    {
        // 刷新背包的位置
        if (mCategory == ItemBagCategory.Bag)
        {
            // Refreshes only the page of the active view's grid.
            m_ItemBagGrid.RefreshPage();
        }
        else
        {
            m_StoreGrid.RefreshPage();
        }
    }

    void ShowBagGuide(ItemBagGuide.ItemBagGuideStep step)
    {
        // Long-press guide steps reload the grid fully. The cancel-move step only refreshes cell
        // states, and other steps do nothing here.
        if (step == ItemBagGuide.ItemBagGuideStep.BagStartLongPress || step == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
        {
            RefreshGrid();
        }
        else if(step == ItemBagGuide.ItemBagGuideStep.CancelMove)
        {
            RefershGridState();
        }
    }

    void OnClickGuide()
    {
        // Hides the help panel before the guide starts, passing true to StartGuide.
        m_HelpCtrl.HideHelp();
        m_ItemBagGuide.StartGuide(true);
    }

    /// <summary>
    /// Passes this window as the caller, along with its ExData, or m_FromWhere when there is none,
    /// so the handbook has the data to return here.
    /// </summary>
    void OnClickLibrary()
    {
        HandbookUIParam extraData = new HandbookUIParam();

        extraData.mFromUIFlag = UIID;
        extraData.mParam = m_ExData;

        if(null == m_ExData)
        {
            extraData.mParam = m_FromWhere;
        }

        UIMgr.ShowUISync(UIFlag.UI_Handbook,extraData,UIID);
    }

    [SerializeField]
    private TweenAlpha m_TweenTips;

    /// <summary>
    /// Drops the pending moves without sending anything, then ends the session.
    /// </summary>
    void OnClickExitArrange()
    {
        mArrangeItemList.Clear();
        InArrange = false;
        m_ArrangeAni.Init();

        ShowArrangeEffect();
    }

    void ShowArrangeEffect()
    {
        // Shown only while at least one item is waiting to be moved.
        m_ArrangeEffect.SetActive(mArrangeItemList.Count > 0);
    }
}
