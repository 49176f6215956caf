using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// The wedding's own window in the chapel (UIFlag.UI_WeddingStart): whose wedding it is and its bless
/// value; the way back leaves the wedding room for the hall.
/// </summary>
public class WeddingStartUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTitle;
    [SerializeField]
    private UILabel m_LabelBless;

    public override void OnShowWnd(WndData wndData)
    {
        m_LabelTitle.text = SystemTips.GetTipsContent("WeddingStart_Title", new string[] { string.Empty, GetName(MyWeddingRoomData.m_GroomId), GetName(MyWeddingRoomData.m_BrideId) });
        m_LabelBless.text = MyWeddingRoomData.m_nBlessValue.ToString();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// The name of one of the couple, from the players standing in the chapel.
    /// </summary>
    private static string GetName(uint roleId)
    {
        foreach (PlayerBase player in MyWeddingRoomData.m_WeddingInPlayer)
        {
            if (player != null && player.RoleAttr.RoleID == roleId)
            {
                return player.RoleAttr.RoleName;
            }
        }
        return string.Empty;
    }

    void OnClickBackBtn()
    {
        GameMsg_C2S_QuitWeddingRoom msg = new GameMsg_C2S_QuitWeddingRoom();
        msg.m_HallId = EWeddingRoomQuitTo.QuitTo_WeddingHall;
        NetworkMgr.SendMsg(msg);
    }
}
