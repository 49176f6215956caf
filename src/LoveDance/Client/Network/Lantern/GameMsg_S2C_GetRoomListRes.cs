/*
 * Decodes one page of the lobby room list. doDecode reads the page number and total count, then a
 * ushort item count and that many LobbyRoomInfo records. Each record decodes its own fields from
 * the same buffer, so the records come back in the order they were sent.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A page of the lobby's rooms; m_nTotalCount counts the rooms of all pages.
    /// </summary>
    public class GameMsg_S2C_GetRoomListRes : GameMsgBase
    {
        public byte m_nCurPage = 0;
        public ushort m_nTotalCount = 0;
        public List<LobbyRoomInfo> m_RoomInfoList = new List<LobbyRoomInfo>();

        public GameMsg_S2C_GetRoomListRes()
            : base((int)GameMsgType.MSG_S2C_GetRoomListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetByte();
            m_nTotalCount = DataIn.GetUShort();
            // Clearing first makes a reused instance hold only this page, not this page appended
            // to the previous one.
            m_RoomInfoList.Clear();
            // This count covers only the rooms on this page, at most 65535, unlike m_nTotalCount.
            // A count of zero leaves the list empty.
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                LobbyRoomInfo item = new LobbyRoomInfo();
                item.doDecode(DataIn);
                m_RoomInfoList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRoomListRes();
        }
    }
}
