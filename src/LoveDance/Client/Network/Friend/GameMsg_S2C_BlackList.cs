/*
 * Decodes the server's blacklist: a ushort count followed by that many FriendInfo records, each
 * read in turn by FriendInfo.doDecode from the same buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Friend
{
    public class GameMsg_S2C_BlackList : GameMsgBase
    {
        public List<FriendInfo> m_BlackList = new List<FriendInfo>();

        public GameMsg_S2C_BlackList()
            : base((int)GameMsgType.MSG_S2C_BlackList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first keeps only this message's entries; a count of 0 leaves the list
            // empty.
            m_BlackList.Clear();
            ushort blackListCount = DataIn.GetUShort();
            for (int i = 0; i < blackListCount; i++)
            {
                FriendInfo item = new FriendInfo();
                item.doDecode(DataIn);
                m_BlackList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlackList();
        }
    }
}
