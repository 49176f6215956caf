using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// The wedding hall (UIFlag.UI_WeddingHall): the player's couple and the way into its wedding room
/// (made at the first entry), or into another couple's room by its number and password.
/// </summary>
public class WeddingHallUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelCouple;
    [SerializeField]
    private UIInput m_InputRoomId;
    [SerializeField]
    private UIInput m_InputPwd;

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomFail, OnEnterRoomFail);
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo != null)
        {
            string key = CoupleData.m_MyCoupleInfo.m_HasMarried ? "WeddingHall_Married" : "WeddingHall_Couple";
            m_LabelCouple.text = SystemTips.GetTipsContent(key, new string[] { string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName });
        }
        else
        {
            m_LabelCouple.text = SystemTips.GetTipsContent("WeddingHall_NoCouple");
        }
        base.OnShowWnd(wndData);
    }

    void OnClickMyWeddingBtn()
    {
        if (!CoupleData.m_HasCouple)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("WeddingHall_NoCouple"));
            return;
        }
        NetworkMgr.SendMsg(new GameMsg_C2S_EnterWeddingRoom());
    }

    void OnClickEnterBtn()
    {
        uint roomId;
        if (!uint.TryParse(m_InputRoomId.text, out roomId) || roomId == 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("WeddingHall_NoRoomId"));
            return;
        }
        NetworkMgr.SendMsg(new GameMsg_C2S_EnterWeddingRoom() { m_RoomId = roomId, m_Password = m_InputPwd.text });
    }

    void OnClickCloseBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.LeaveBuilding(UIID);
            }
        }
    }

    void OnEnterRoomFail(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(((GameMsg_S2C_EnterWeddingRoomFail)msg).m_Error));
    }
}
