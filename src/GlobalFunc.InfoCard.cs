using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;

public static partial class GlobalFunc
{
    /// <summary>
    /// Opens the card of the player whose info the server sent (MSG_S2C_OtherPlayerInfo, the
    /// answer to MainLogic.RequestViewInfocard).
    /// </summary>
    public static void GetOtherPlayerInfo(GameMsgBase msg)
    {
        GameMsg_S2C_OtherPlayerInfo info = msg as GameMsg_S2C_OtherPlayerInfo;
        if (info != null && info.m_PlayerInfo != null)
        {
            UIMgr.ShowUISync(UIFlag.UI_InfoCard, info.m_PlayerInfo);
        }
    }
}
