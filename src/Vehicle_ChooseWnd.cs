/*
 * Runs the vehicle choice window. On show, it rebuilds the vehicle item list in VehicleData,
 * clears the selection, sets up a two-page grid, and builds a copy of the main player for preview.
 * Each page unit asks for its items through RequestSearch. RequestSearch remembers the unit and
 * starts InitList to hand it one page of data. Choosing a cell calls RequestChooseVehicle, which
 * stores the selection, updates the buy and call buttons, and loads the vehicle onto the preview.
 * Item-refresh messages rebuild the data and reload the shown page, and a successful use-vehicle
 * reply closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Vehicle;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Vehicle;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;

public class Vehicle_ChooseWnd : UIWnd
{
    #region Field

    [SerializeField]
    Vehicle_ChooseList              m_ChooseList                  = null;

    [SerializeField]
    UIImageButton m_BtnCallVehicleBtn = null;
    [SerializeField]
    UIImageButton m_BtnBuyVehicleBtn = null;

    [SerializeField]
    Camera                          m_Camera                = null;
    [SerializeField]
    Transform                       m_TransTopLeft          = null;
    [SerializeField]
    Transform                       m_TransButtomRight      = null;

    [SerializeField]
    PlayerScrutinizeControl         m_ScrutinizeControl     = null;
        

    /// <summary>
    /// Gate for InitList. It is set after the first ReinitList and never reset here, so later
    /// showings do not wait.
    /// </summary>
    bool                            m_bListInit             = false;
    /// <summary>
    /// The page unit that asked last. DestorySearch clears it.
    /// </summary>
    Vehicle_ChooseUnit              m_ChooseUnit            = null;
    PlayerBase                      m_MainPlayer            = null;
    /// <summary>
    /// Taken from wndData.ExData and sent with the use request. It keeps its previous value when
    /// ExData is null.
    /// </summary>
    SceneMove                       m_SceneID               = SceneMove.None;
    /// <summary>
    /// Shared selection. Cells read the item ID to pre-check themselves, and CheckBtn reads both
    /// IDs to pick the button state.
    /// </summary>
    public uint                     m_nCurVehicleID         = 0; 
    public uint                     m_nCurVehicleItemID     = 0;
 
    int                             m_nPageCount            = 2;
    /// <summary>
    /// The pending InitList, kept so a newer request can stop it.
    /// </summary>
    IEnumerator                     m_InitListItor          = null;

    #endregion    

    #region Public

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_SceneID = (SceneMove)wndData.ExData;
        }

        // The list must be ready before the grid is built, because RequestVehicleInfo reads it.
        VehicleData.PrepareAllVehicleItemList();

        // Clearing both IDs makes CheckBtn show a disabled call button until something is chosen.
        m_nCurVehicleID = 0;
        m_nCurVehicleItemID = 0;

        CheckBtn();

        m_nPageCount = 2;
        m_ChooseList.ReinitList(m_nPageCount);
        m_bListInit = true;

        // Started by name so OnHideWnd can stop it by the same name.
        StartCoroutine("ShowPlayer");
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        if(m_ChooseUnit!=null)
        {
            // The unit's OnCellHide releases its cells and calls DestorySearch, which clears
            // m_ChooseUnit.
            m_ChooseUnit.OnCellHide();
        }

        StopCoroutine("ShowPlayer");
        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUIRoleCamera();

            m_ScrutinizeControl.TargetPlayer = null;
            // ShowPlayer assigns m_MainPlayer before its first yield, so a copy stopped halfway is
            // still destroyed here. The field is cleared first, so later null tests see the
            // preview as gone.
            PlayerBase temp = m_MainPlayer;
            m_MainPlayer = null;
            temp.DestroyPlayerImmediate();
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// Clears the reference whichever unit is passed.
    /// </summary>
    public void DestorySearch( Vehicle_ChooseUnit chooseUnit )
    {
        // 关闭界面
        m_ChooseUnit = null;        
    }

    public void RequestSearch( Vehicle_ChooseUnit chooseUnit )
    {
        m_ChooseUnit = chooseUnit;
        // The unit supplies both its page number and its page size.
        RequestVehicleInfo( chooseUnit.VehicleChoosePage, chooseUnit.VehicleCount );
    }

    public void RequestChooseVehicle(uint vehicleItemID)
    {
        // Item types with no vehicle info are ignored.
        VehicleInfo tempInfo = LoveDance.Client.Data.StaticData.VehicleMgr.GetVehicleInfoByItemType(vehicleItemID);
        if (tempInfo != null)
        {
            uint vehicleID = tempInfo.m_nVehicleID;

            // Choosing the vehicle already selected does nothing. The IDs are stored before the
            // coroutine restarts, because TryOnVehicle reads m_nCurVehicleID rather than a
            // parameter.
            if (m_nCurVehicleID != vehicleID)
            {
                m_nCurVehicleID = vehicleID;
                m_nCurVehicleItemID = vehicleItemID;
                CheckBtn();

                StopCoroutine("TryOnVehicle");
                StartCoroutine("TryOnVehicle");
                
                //特殊处理，防止连续点击不同的载具，导致文件加载不正确
            }           
        }      
    }

    #endregion   

    #region Special Private

    void Start()
    {
        // Registered once in Start, so the handlers remain across show and hide.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUseVehicleRes, OnGetUseVehicleRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
    }

    void OnGetUseVehicleRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUseVehicleRes info = (GameMsg_S2C_RequestUseVehicleRes)msg;
        // On failure, the tip key is built from the error number. For example, error 3 gives
        // "Vehicle_UseVehicleRes_3".
        if (info.m_nErrorType == (byte)VehicleUseErrorTypes.USESUCCESS)
        {
            OnClickCloseBtn();
        }
        else
        {
            string errorContent = SystemTips.GetTipsContent("Vehicle_UseVehicleRes_" + info.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(errorContent, null);
        }
    }

    void OnRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshItem info = (GameMsg_S2C_RefreshItem)msg;        

        // Only refreshes of vehicle items trigger a rebuild.
        CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(info.nItemType);
        if (itemInfo != null)
        {
            if (itemInfo.IsVehicle())
            {
                VehicleData.PrepareAllVehicleItemList();
                m_ChooseList.RefreshCurrent();
                CheckBtn();
            }
        }        
    }

    void OnBatchRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_BatchRefreshItem info = (GameMsg_S2C_BatchRefreshItem)msg;
        // At most one rebuild per batch: the loop breaks after the first vehicle entry.
        for (int i = 0; i < info.m_nCount; ++i)
        {
            RefreshItemInfo subInfo = info.m_ListRefreshItemInfo[i];
            if (subInfo != null && subInfo.m_ItemBase != null)
            {
                if (subInfo.m_ItemBase.IsVehicle())
                {
                    VehicleData.PrepareAllVehicleItemList();
                    m_ChooseList.RefreshCurrent();
                    CheckBtn();

                    break;
                }
            }
        }
    }

    void CheckBtn()
    {
        // Four cases. With nothing selected, the call button shows disabled. If the selection is
        // owned, call is enabled. If it is not owned, buy shows. With no player data, call shows
        // disabled.
        if (m_nCurVehicleID != 0 && m_nCurVehicleItemID != 0)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                CItemBase mainPlayerItem = mainPlayer.RoleItem.GetItemByType(m_nCurVehicleItemID);
                if (mainPlayerItem != null)
                {
                    m_BtnBuyVehicleBtn.gameObject.SetActive(false);
                    m_BtnCallVehicleBtn.gameObject.SetActive(true);
                    m_BtnCallVehicleBtn.isEnabled = true;
                }
                else
                {
                    m_BtnBuyVehicleBtn.gameObject.SetActive(true);
                    m_BtnCallVehicleBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                m_BtnBuyVehicleBtn.gameObject.SetActive(false);
                m_BtnCallVehicleBtn.gameObject.SetActive(true);
                m_BtnCallVehicleBtn.isEnabled = false;
            }
        }
        else
        {
            m_BtnBuyVehicleBtn.gameObject.SetActive(false);
            m_BtnCallVehicleBtn.gameObject.SetActive(true);
            m_BtnCallVehicleBtn.isEnabled = false;            
        }        
    }

    /// <summary>
    /// Does nothing if no unit has asked. The item list is taken now, not when the coroutine runs.
    /// </summary>
    void RequestVehicleInfo(int page, int count)
    {
        if (m_ChooseUnit != null)
        {
            int totalVehicleCount = VehicleData.AllVehicleItemCount;
            List<CItemBase> vehicleItemList = VehicleData.GetVehicleItemListByPage(page, count);

            // Only the pending page fill is stopped. The avatar build and the vehicle preview keep running.
            if (m_InitListItor != null)
            {
                StopCoroutine(m_InitListItor);
            }
            m_InitListItor = InitList(page, totalVehicleCount, vehicleItemList);
            // StartCoroutine runs InitList up to its first yield. Once m_bListInit is true, the
            // unit is filled within this call.
            StartCoroutine(m_InitListItor);
        }
    }

    IEnumerator InitList(int page, int totle, List<CItemBase> vehicleItemList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }

        m_ChooseUnit.InitVehicles(page, totle, vehicleItemList);
    }

    IEnumerator ShowPlayer()
    {
        // The preview is a dressed copy of the main player. Its physics are built step by step,
        // one step per frame.
        m_MainPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
        IEnumerator itor = m_MainPlayer.CreatePhysics(false, PhysicsType.Player);
        while (itor.MoveNext())
        {
            yield return null;
        }              
        // The copy sits at x = -10000 on the Player_UI layer. It is seen only through the UI role
        // camera framed by the two corner transforms.
        m_MainPlayer.transform.position = new Vector3(-10000.0f, 0f, 0f);        
        m_MainPlayer.CurrentStyle = PlayerStyleType.World;
        CommonFunc.SetLayer(m_MainPlayer.gameObject, GameLayer.Player_UI, true, GameLayer.NONE);      
        m_MainPlayer.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera);                       
        
        m_ScrutinizeControl.TargetPlayer = m_MainPlayer;
    }

    IEnumerator TryOnVehicle()
    {
        // Does nothing if no vehicle is chosen or the preview copy does not exist yet.
        if (m_MainPlayer != null && m_nCurVehicleID != 0)
        {
            VehicleInfo tempInfo = LoveDance.Client.Data.StaticData.VehicleMgr.GetVehicleInfoByID(m_nCurVehicleID);
            if (tempInfo != null)
            {
                // The vehicle loads one step per frame; only then is the camera field changed.
                IEnumerator itor = m_MainPlayer.LoadVehicleAsync(tempInfo.m_nVehicleID, true);
                while (itor.MoveNext())
                {
                    yield return null;
                }                

                m_MainPlayer.ChangeRoleCameraField( true );
            }
            else
            {
                Debug.LogError("Vehicle Info not Exist ! Vehicle ID : " + m_nCurVehicleID.ToString());
            }
            
        }
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// With no selection, no purchase is started. Otherwise a one-item list with the selected item
    /// is passed on.
    /// </summary>
    void OnClickBuylBtn()
    {
        if (m_nCurVehicleItemID != 0)
        {
            int cartID = (int)CartControl.CartType.ChatBubbleCart;
            List<uint> itemIDList = new List<uint>();
            itemIDList.Add( m_nCurVehicleItemID );

            CartControl.CallMallCart((CartControl.CartType)cartID, itemIDList);
        }
    }

    void OnClickCallBtn()
    {
        // The checks run in order, and a later failure overwrites the tip. For example, wearing
        // transform clothes while already on a vehicle shows the other-vehicle tip.
        bool canCallVehicle = true;
        string tipContent = string.Empty;

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && m_nCurVehicleID != 0 && m_nCurVehicleItemID != 0)
        {
            // 变身衣服
            if (mainPlayer.RoleItem != null && mainPlayer.RoleItem.HasTransformCloth())
            {
                canCallVehicle = false;
                tipContent = SystemTips.GetTipsContent("Vehicle_CanNot_Transform");
            }

            // 扭蛋机Item
            if (AmusementData.m_RoomId != 0 && AmusementData.m_MeItemIndex != 0)
            {
                canCallVehicle = false;
                tipContent = SystemTips.GetTipsContent("Vehicle_CanNot_AmuseItem");
            }

            // 已经在载具上
            if (VehicleData.IsOnVehicle)
            {
                canCallVehicle = false;
                tipContent = SystemTips.GetTipsContent("Vehicle_CanNot_OtherVehicle");
            }
                        
            if (canCallVehicle)
            {
                // The scene value is narrowed to ushort for the message.
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestUseVehicle()
                {
                    m_nVehicleItemID = m_nCurVehicleItemID,
                    m_nSceneID = (ushort)m_SceneID,
                });                        
            }
            else
            {
                if (!string.IsNullOrEmpty(tipContent))
                {
                    TipsBoxMgr.ShowOKTipsBox(tipContent, null);
                }
            }
        }
    }    

    #endregion
}
