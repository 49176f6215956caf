/*
 * Controls the in-room encounter window. It exposes itself through the static Singlation while it
 * exists and handles taking photos, leaving and ending the encounter. OnShowPhoto(true) starts a
 * capture immediately, which stores the image under m_PhotoIndex. The photo button first checks
 * for the photo card item, then captures, stores the image and reports it to the server. Server
 * replies hide the photo button on success or show an error tip on failure, and a disconnect
 * clears the encounter data.
 */
using LoveDance.Client;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Capture;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Encounter;
using LoveDance.Client.Network.SystemSetting;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;

public class UI_EncounterStart_Ctrl : UIWnd
{
    [SerializeField]
    private GameObject m_AllUI;

    [SerializeField]
    private GameObject m_PhotoBtn;

    public GameObject AllUI
    {
        get
        {
            return m_AllUI;
        }
    }

    /// <summary>
    /// Incremented by each OnShowPhoto(true) call. The capture callbacks store photos under
    /// whatever value it holds when they run.
    /// </summary>
    private int m_PhotoIndex = 0;

    static UI_EncounterStart_Ctrl m_Instance = null;
    public static UI_EncounterStart_Ctrl Singlation
    {
        get
        {
            return m_Instance;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();

        m_Instance = this;
    }

    public override void OnDestroyEx()
    {
        base.OnDestroyEx();

        m_Instance = null;
    }

    public override void OnShowWnd(WndData wndData)
    {
        OnShowPhoto(false);

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
    
    /// <summary>
    /// These processors live in this window's NetObserver, which NetMonoBehaviour releases when the
    /// window is destroyed.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendEncounterTakePhotoSuc, OnTakePhotoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendEncounterTakePhotoFail, OnTakePhotoFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Disconnect, OnDisconnect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_Disconnect, OnDisconnect);
    }

    void OnDisconnect(GameMsgBase msg)
    {
        EncounterData.OnDisconnect();
    }

    void OnClickPhotoBtn()
    {
        // If the card has no item data, the capture goes ahead without a count check. If it has
        // data and the player holds none, a yes/no box offers to buy it and passes the item id
        // through to OnGotoMallCart.
        uint itemID = SystemManager.SysMgr.m_EncounterPhotoCard;

        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if(itemInfo != null)
        {
            var player = CommonLogicData.MainPlayer;
            if(player != null &&
                player.RoleItem.GetAllItemTotalCount(itemID) > 0)
            {
                OnSendTakePhoto();
            }
            else
            {
                TipsBoxMgr.ShowYesNoTipsBox(
                    SystemTips.GetTipsContent("Encounter_ItemNoEnough", new[] { string.Empty, itemInfo.m_strName }),
                    SystemTips.GetTipsContent("All_Buy"),
                    OnGotoMallCart,
                    itemID
                    );
            }
        }
        else
        {
            OnSendTakePhoto();
        }
    }

    void OnTakePhotoSuc(GameMsgBase msg)
    {
        
        OnShowPhoto(false);
    }

    void OnTakePhotoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendEncounterTakePhotoFail msgInfo = msg as GameMsg_S2C_SendEncounterTakePhotoFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgInfo.m_strError));
    }

    void OnSendTakePhoto()
    {
        CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallbackSave,LoveDance.Client.Common.UIFlag.None);
    }

    void OnGotoMallCart(object idObj)
    {
        // The id comes back as an object and must be the boxed uint passed to the box, since
        // unboxing to uint needs that exact type.
        uint itemID = (uint)idObj;

        CartControl.CartType type = CartControl.CartType.CT_AD;
        List<uint> itemList = new List<uint>();
        itemList.Add(itemID);
        CartControl.CallMallCart(type, itemList);
    }

    void OnStartPhotoCallback(CaptureDataBase data)
    {
        // Hides all UI while the capture runs; both end callbacks show it again.
        m_AllUI.SetActive(false);
    }
    void OnEndPhotoCallback(CaptureDataBase data)
    {
        m_AllUI.SetActive(true);

        CaptureData cdata = new CaptureData();
        // Encoded to PNG bytes so the image data outlives the captured texture that DestroyImage
        // frees below.
        cdata.m_Bytes = data.m_Texture.EncodeToPNG();
        cdata.m_FileName = data.m_FileName;
        cdata.m_AbsoluteParentPath = data.m_AbsoluteParentPath;
        EncounterData.AddPhotoData(m_PhotoIndex, cdata);

        data.DestroyImage();
    }

    /// <summary>
    /// Same as OnEndPhotoCallback, but it also tells the server that a photo was taken at the
    /// current index.
    /// </summary>
    void OnEndPhotoCallbackSave(CaptureDataBase data)
    {
        m_AllUI.SetActive(true);
        
        CaptureData cdata = new CaptureData();
        cdata.m_Bytes = data.m_Texture.EncodeToPNG();
        cdata.m_FileName = data.m_FileName;
        cdata.m_AbsoluteParentPath = data.m_AbsoluteParentPath;
        EncounterData.AddPhotoData(m_PhotoIndex, cdata);

        data.DestroyImage();

        GameMsg_C2S_SendEncounterTakePhoto msg = new GameMsg_C2S_SendEncounterTakePhoto();
        msg.m_PhotoIndex = m_PhotoIndex;
        NetworkMgr.SendMsg(msg);
    }

    void OnClickBackBtn()
    {
        GameMsg_C2S_LeaveEncounterRoom leaveMsg = new GameMsg_C2S_LeaveEncounterRoom();
        NetworkMgr.SendMsg(leaveMsg);

        // Sends the leave message, then runs the room exit on the shared coroutine host rather
        // than on this window.
        MainCoroutine.mainCoroutine.StartCoroutine(EncounterData.QuitRoom());
    }

    public void OnShowPhoto(bool isShow)
    {
        // Hiding only hides the button; showing it also starts a capture right away.
        m_PhotoBtn.SetActive(isShow);
        if (isShow)
        {
            CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback, UIFlag.None);
            m_PhotoIndex++;
        }
    }

    public void OnEncounterEnd()
    {
        GameMsg_C2S_EndEncounter endMsg = new GameMsg_C2S_EndEncounter();
        NetworkMgr.SendMsg(endMsg);
        // Sends the end message, then hides this window by its own id.
        UIMgr.HideUI(UIID);
    }
}
