/*
 * A popup with Open and Ignore buttons for the message entry the player picked. Refresh stores the
 * entry and moves the popup vertically beside it, clamped inside the list area. Either button
 * first calls MsgBoxUI_ItemList.RefreshItemWhenOpen to update or remove the entry, and Open then
 * acts on the entry's UIFlag. Going to the lantern world may first ask the player to leave the
 * current room, and OnQuitOtherToLantern then sends the matching quit request. The popup hides
 * itself after each button press.
 */
using UnityEngine;

using LoveDance.Client.Network.MsgBox;
using LoveDance.Client.Logic.MsgBox;

using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Network.DanceGroupCeremony;

public class MsgBoxUI_OptionList : MonoBehaviour
{
	[SerializeField]
	Camera m_ListCamera;

	[SerializeField]
	Transform m_TopLeftTran;
	
	[SerializeField]
	Transform m_BottonRightTran;

    [SerializeField]
    Transform m_OptionParentTran;

    [SerializeField]
    GameObject m_OptionOpenObj;

    [SerializeField]
    GameObject m_OptionIgnoreObj;

    [SerializeField]
    MsgBoxUI_ItemList m_ItemList;

    // Current msgbox item.
    MsgBoxUI_Item m_CurMsgBoxItem;

    void Start()
    {
        // Handlers are attached once, in Start; each click reads the m_CurMsgBoxItem that Refresh
        // last set.
        UIEventListener.Get(m_OptionOpenObj).onClick += MsgBoxOpenClickEvent;
        UIEventListener.Get(m_OptionIgnoreObj).onClick += MsgBoxIgnoreClickEvent;
    }

    public void Refresh( Transform targetTran , MsgBoxUI_Item msgBoxItem)
	{
        gameObject.SetActive(true);
        m_CurMsgBoxItem = msgBoxItem;
        RefreshPosition(targetTran);
    }

    void RefreshPosition( Transform targetTran)
    {
        Vector3 topleftPos = m_ListCamera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 bottomrightPos = m_ListCamera.WorldToScreenPoint(m_BottonRightTran.position);

        Vector3 targetLocalPos = targetTran.localPosition;
        Vector3 worldTargetPos = targetTran.parent.TransformPoint(targetLocalPos);
        worldTargetPos.z = 0.0f;

        Vector3 curPos = targetTran.position;
        curPos.z = 0.0f;
        Vector3 targetOrigPos = m_ListCamera.WorldToScreenPoint(curPos);

        // targetPos.y is used below as the target's height, and half of it as the distance from
        // the target's centre to its edges.
        Vector3 targetPos = m_ListCamera.WorldToScreenPoint(worldTargetPos) - targetOrigPos;

        // For example, with the top at 600, the target at 590 and a height of 40, 590 + 20 = 610 >
        // 600, so the target y becomes 580. The bottom case mirrors this, and only one side is
        // corrected.
        if (targetOrigPos.y + (targetPos.y / 2) > topleftPos.y)
        {
            targetOrigPos.y = topleftPos.y - (targetPos.y / 2);
        }
        else if (targetOrigPos.y - (targetPos.y / 2) < bottomrightPos.y)
        {
            targetOrigPos.y = bottomrightPos.y + (targetPos.y / 2);
        }

        // The clamped screen point goes back to world space and only its y is copied, so the popup
        // keeps its own x and z.
        Vector3 targetScreenPos = m_ListCamera.ScreenToWorldPoint(targetOrigPos);

        Vector3 optionWorldPos = m_OptionParentTran.position;
        optionWorldPos.y = targetScreenPos.y;
        m_OptionParentTran.position = optionWorldPos;
    }

    void MsgBoxOpenClickEvent(GameObject go)
    {
        if (m_CurMsgBoxItem != null)
        {
            MsgBoxInfo msgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;
            // The entry is updated before acting, so a Function entry is already gone from the
            // list when its UI opens.
            m_ItemList.RefreshItemWhenOpen(msgBoxInfo, msgBoxInfo.m_Type);

            if (msgBoxInfo.m_UIFlag == UIFlag.UI_WndMsgEvent && msgBoxInfo.m_Target != null)
            {
                // SendMessage calls the named method on the target with the window data;
                // DontRequireReceiver keeps it silent when no component has that method.
                msgBoxInfo.m_Target.SendMessage(msgBoxInfo.m_FunctionName, msgBoxInfo.m_WndData, SendMessageOptions.DontRequireReceiver);
            }
            else if (msgBoxInfo.m_UIFlag == UIFlag.UI_LanternWorld)
            {
                // With package type New, the player is offered the resource download, sized from
                // GlobalValue.PackageSize, instead of travelling.
                if (CommonValue.s_PackageType == Package_Type.New)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize }), new CallBKNoData(GlobalFunc.ShowDownloadPackage), null);
                }
                else
                {
                    UIFlag quitUIFlag = UIFlag.None;
                    string strTip = SystemTips.GetTipsContent("Room_LeaveRoom");
                    // The first room UI found showing, checked in this order, decides which room
                    // is left; the ceremony room also uses its own leave tip.
                    if (UIMgr.IsUIShowing(UIFlag.UI_AmusementRoom))
                    {
                        quitUIFlag = UIFlag.UI_AmusementRoom;
                    }
                    else if (UIMgr.IsUIShowing(UIFlag.UI_Lobby))
                    {
                        quitUIFlag = UIFlag.UI_Lobby;
                    }
                    else if (UIMgr.IsUIShowing(UIFlag.UI_Room))
                    {
                        quitUIFlag = UIFlag.UI_Room;
                    }
                    else if (UIMgr.IsUIShowing(UIFlag.UI_WeddingRoom))
                    {
                        quitUIFlag = UIFlag.UI_WeddingRoom;
                    }
                    else if (UIMgr.IsUIShowing(UIFlag.UI_DanceGroupCeremonyRoom))
                    {
                        quitUIFlag = UIFlag.UI_DanceGroupCeremonyRoom;
                        strTip = SystemTips.GetTipsContent("Ceremony_LeaveRoom");
                    }

                    // From no room or from the lobby, the move is requested at once. From any
                    // other room, the player confirms first and the room flag is passed as the
                    // tip's data.
                    if (quitUIFlag == UIFlag.None || quitUIFlag == UIFlag.UI_Lobby)
                    {
                        MainLogic.RequestGoToLantern();
                    }
                    else
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(strTip, new CallBKWithData(OnQuitOtherToLantern), quitUIFlag, null, null);
                    }
                }

            }
            else
            {
                if (msgBoxInfo.m_UIFlag == UIFlag.UI_Reward)
                {
                    // m_PlayAni is cleared on the stored parameters before reopening; the cast
                    // needs m_WndData to be a RewardWndParam.
                    RewardWndParam paramTemp = (RewardWndParam)msgBoxInfo.m_WndData;
                    paramTemp.m_PlayAni = false;
                }
                UIMgr.ShowUISync(msgBoxInfo.m_UIFlag, msgBoxInfo.m_WndData,UIFlag.UI_MsgBox);
            }
        }
        else
        {
            Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxOpenClickEvent function can not be null.");
        }
        gameObject.SetActive(false);
    }

    void MsgBoxIgnoreClickEvent(GameObject go)
    {
        if (m_CurMsgBoxItem != null)
        {
            MsgBoxInfo msgBoxInfo = m_CurMsgBoxItem.CurMsgBoxInfo;
            // Ignore makes the same list update as Open but takes no other action.
            m_ItemList.RefreshItemWhenOpen(msgBoxInfo, msgBoxInfo.m_Type);
        }
        else
        {
            Debug.LogError("MsgBoxItem in MsgBoxUI_OptionList MsgBoxIgnoreClickEvent function can not be null.");
        }
        gameObject.SetActive(false);
    }

    void OnBlockClickEvent()
    {
        gameObject.SetActive(false);
    }

    void OnQuitOtherToLantern(object yesData)
    {
        // yesData is the room flag passed to ShowYesNoTipsBox above. Each room type sends its own
        // quit message aimed at the lantern world.
        UIFlag quitUIFlag = (UIFlag)((int)yesData);
        if (quitUIFlag == UIFlag.UI_AmusementRoom)
        {
            GameMsg_C2S_QuitAmusementRoom QuitMessage = new GameMsg_C2S_QuitAmusementRoom();
            QuitMessage.m_HallId = RoomQuitToOther.Lantern;

            NetworkMgr.SendMsg(QuitMessage);
        }
        else if (quitUIFlag == UIFlag.UI_Room)
        {
            GameMsg_C2S_QuitRoom QuitMessage = new GameMsg_C2S_QuitRoom();
            QuitMessage.m_nQuitTo = 3;

            NetworkMgr.SendMsg(QuitMessage);
        }
        else if (quitUIFlag == UIFlag.UI_WeddingRoom)
        {
            GameMsg_C2S_QuitWeddingRoom QuitMessage = new GameMsg_C2S_QuitWeddingRoom();
            QuitMessage.m_HallId = EWeddingRoomQuitTo.QuitTo_LanternWorld;

            NetworkMgr.SendMsg(QuitMessage);
        }
        else if (quitUIFlag == UIFlag.UI_DanceGroupCeremonyRoom)
        {
            // A fake ceremony room is left through a coroutine on the shared MainCoroutine rather
            // than by a server request.
            if (DanceGroupCeremonyData.IsFakeRoom == true)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0,0,ECeremonyRoomQuitTo.QuitTo_LanternWorld));
            }
            else
            {
                GameMsg_C2S_RequestQuitCeremony QuitMessage = new GameMsg_C2S_RequestQuitCeremony();
                QuitMessage.m_QuitTo = ECeremonyRoomQuitTo.QuitTo_LanternWorld;
                NetworkMgr.SendMsg(QuitMessage);
            }
        }
    }
}
