/*
 * Decodes the dancers' vote standings as a ushort count followed by that many PlayerHotInfo
 * records, each reading itself from the buffer in turn.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_S2C_DancerVoteInfo : GameMsgBase
    {
        public List<PlayerHotInfo> m_ListPlayerHotInfo = new List<PlayerHotInfo>();

        public GameMsg_S2C_DancerVoteInfo()
            : base((int)GameMsgType.MSG_S2C_DancerVoteInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first means a reused instance holds only this message's entries. A count of
            // 0 leaves the list empty.
            m_ListPlayerHotInfo.Clear();
            ushort listPlayerHotInfoCount = DataIn.GetUShort();
            for (int i = 0; i < listPlayerHotInfoCount; i++)
            {
                PlayerHotInfo item = new PlayerHotInfo();
                item.doDecode(DataIn);
                m_ListPlayerHotInfo.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DancerVoteInfo();
        }
    }
}
