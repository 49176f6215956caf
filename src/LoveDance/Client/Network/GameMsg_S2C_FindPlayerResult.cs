/*
 * Decodes MSG_S2C_FindPlayerResult into a list of FriendInfo entries preceded by a ushort count,
 * so at most 65535 players arrive in one message.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The players a search found.
    /// </summary>
    public class GameMsg_S2C_FindPlayerResult : GameMsgBase
    {
        public List<FriendInfo> list = new List<FriendInfo>();

        public GameMsg_S2C_FindPlayerResult()
            : base((int)GameMsgType.MSG_S2C_FindPlayerResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared first, so a count of 0 leaves an empty list rather than the previous
            // results.
            list.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                // A new FriendInfo per entry keeps list items independent.
                FriendInfo info = new FriendInfo();
                info.doDecode(DataIn);
                list.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayerResult();
        }
    }
}
