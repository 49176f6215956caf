/*
 * Decodes MSG_S2C_GetFrindInfoListResult into FriendMsgOnlineInfo entries: a ushort count, then
 * that many self-decoding records.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Network
{
    public class GameMsg_S2C_GetFrindInfoListResult : GameMsgBase
    {
        public List<FriendMsgOnlineInfo> m_FriendList = new List<FriendMsgOnlineInfo>();

        public GameMsg_S2C_GetFrindInfoListResult()
            : base((int)GameMsgType.MSG_S2C_GetFrindInfoListResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first, so only this message's friends remain and a count of 0 leaves the
            // list empty.
            m_FriendList.Clear();
            ushort friendListCount = DataIn.GetUShort();
            for (int i = 0; i < friendListCount; i++)
            {
                // Each entry gets its own object; the record's decode decides how many bytes it
                // takes.
                FriendMsgOnlineInfo item = new FriendMsgOnlineInfo();
                item.doDecode(DataIn);
                m_FriendList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFrindInfoListResult();
        }
    }
}
